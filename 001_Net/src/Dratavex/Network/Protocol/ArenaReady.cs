/*
 * Defines a small message holding a 64-bit Pid (field 1) and a 32-bit RoomId (field 2), along with
 * the static holder that builds its protobuf file descriptor from embedded bytes. The message gets
 * its descriptor from that holder. It writes through WriteTo and CalculateSize, and it parses
 * through the shared Parser, which feeds MergeFrom(CodedInputStream). Fields at zero are left off
 * the wire, and fields it does not recognize are kept and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ArenaReady.proto</summary>
  public static class ArenaReadyReflection {

    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first read of Descriptor. It turns the embedded bytes into a
    /// FileDescriptor and binds ArenaReady, its Parser and the names Pid and RoomId to it. The
    /// empty array means this descriptor depends on no other file.
    /// </summary>
    static ArenaReadyReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChBBcmVuYVJlYWR5LnByb3RvIikKCkFyZW5hUmVhZHkSCwoDcGlkGAEgASgD",
            "Eg4DKtTob16DAXeSRGOcVFVvtkJZUPRhqXI1ZEytPrX3u25iup8Lvv16t2Bk",
            "bGIGcHJvdG8z"));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ArenaReady), global::Dratavex.Network.Protocol.ArenaReady.Parser, new[]{ "Pid", "RoomId" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  public sealed class ArenaReady : pb::IMessage<ArenaReady> {
    /// <summary>
    /// Holds fields read with a tag this type does not handle. It stays null until such a field
    /// arrives, and is then carried through copying, equality, hashing, merging and writing, so
    /// those fields survive a parse-and-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ArenaReady() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ArenaReady(ArenaReady other) : this() {
      pid_ = other.pid_;
      roomId_ = other.roomId_;
      // The unknown set is cloned rather than shared, so later merges into the copy leave the
      // source untouched.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ArenaReady> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Dratavex.Network.Protocol.ArenaReadyReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ArenaReady Clone() {
      return new ArenaReady(this);
    }

    /// <summary>Field number for the "pid" field.</summary>
    public const int PidFieldNumber = 1;
    private long pid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Pid {
      get { return pid_; }
      set {
        pid_ = value;
      }
    }

    /// <summary>Field number for the "roomId" field.</summary>
    public const int RoomIdFieldNumber = 2;
    private int roomId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RoomId {
      get { return roomId_; }
      set {
        roomId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ArenaReady);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ArenaReady other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Pid != other.Pid) return false;
      if (RoomId != other.RoomId) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Zero fields are skipped, so a field left at zero hashes the same as one never set, which
      // keeps the hash consistent with Equals.
      int hash = 1;
      if (Pid != 0L) hash ^= Pid.GetHashCode();
      if (RoomId != 0) hash ^= RoomId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 shifted left three bits with wire type 0 (varint), and 16 is field 2
      // built the same way. If both fields are zero and there are no unknown fields, nothing is
      // written.
      if (Pid != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Pid);
      }
      if (RoomId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(RoomId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Pid != 0L) {
        // One tag byte plus the varint length: for example, Pid = 300 needs two varint bytes, for
        // a total of 3.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Pid);
      }
      if (RoomId != 0) {
        // A negative RoomId costs ten varint bytes, because int32 values are sign-extended to 64
        // bits on the wire.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoomId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ArenaReady other) {
      if (other == null) {
        return;
      }
      // Only non-zero values overwrite, so merging can never reset a field to zero.
      if (other.Pid != 0L) {
        Pid = other.Pid;
      }
      if (other.RoomId != 0) {
        RoomId = other.RoomId;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop. A repeated field keeps the last
      // value read. A known field number arriving with another wire type falls to default and is
      // stored as unknown.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Pid = input.ReadInt64();
            break;
          }
          case 16: {
            RoomId = input.ReadInt32();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Constructs a ReflectionHelper closed over this message for each of its field types, long and
    /// int.
    /// </summary>
    private void ForceAot() {
      new pbr::ReflectionUtil.ReflectionHelper<ArenaReady, long>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaReady, int>();
    }

    #region Static variables
    /// <summary>
    /// A single parser shared by the type. Its factory makes a fresh empty ArenaReady for each
    /// parse, so parsed messages share no state.
    /// </summary>
    private static readonly pb::MessageParser<ArenaReady> _parser = new pb::MessageParser<ArenaReady>(() => new ArenaReady());
    #endregion

  }

  #endregion

}

#endregion Designer generated code
