/*
 * Carries a single 64-bit Pid as a protobuf message that reports a closed session, and converts it
 * to and from the protobuf wire format. WriteTo and CalculateSize must agree byte for byte,
 * because the library sizes output with CalculateSize before calling WriteTo. Both skip Pid when
 * it is zero, so a zero pid and an absent one look the same on the wire. Tags this class does not
 * handle are kept in _unknownFields while parsing and written back out, so they pass through
 * unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>
  ///关闭会话
  /// </summary>
  public sealed class SessionClosed : pb::IMessage<SessionClosed> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SessionClosed() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SessionClosed(SessionClosed other) : this() {
      pid_ = other.pid_;
      // The copy gets its own clone of the unknown fields instead of sharing the set, so a later
      // merge into either message leaves the other alone.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Stays null until a parse or merge meets an unhandled tag; every reader checks for null
    /// first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SessionClosed> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 picks the first message type listed in that file descriptor.
      get { return global::Dratavex.Network.Protocol.SessionClosedReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SessionClosed Clone() {
      return new SessionClosed(this);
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SessionClosed);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SessionClosed other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Pid != other.Pid) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Starts at 1 and XORs in only non-default parts, so a message with pid 0 and no unknown
      // fields hashes to exactly 1.
      if (Pid != 0L) hash ^= Pid.GetHashCode();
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
      if (Pid != 0L) {
        // Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0.
        output.WriteRawTag(8);
        output.WriteInt64(Pid);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Pid != 0L) {
        // One tag byte plus the varint length of Pid: pid 300 needs two varint bytes, giving 3. A
        // negative pid takes ten varint bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Pid);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SessionClosed other) {
      if (other == null) {
        return;
      }
      // Under proto3 rules zero means unset, so a zero pid in other never overwrites a pid already
      // set here.
      if (other.Pid != 0L) {
        Pid = other.Pid;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited message, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any other tag is stored instead of dropped, so WriteTo emits it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // If tag 8 appears more than once, each read overwrites the last, so the final pid on
            // the wire wins.
            Pid = input.ReadInt64();
            break;
          }
        }
      }
    }

    private void ForceAot() {
      new pbr::ReflectionUtil.ReflectionHelper<SessionClosed, long>();
    }
    private static readonly pb::MessageParser<SessionClosed> _parser = new pb::MessageParser<SessionClosed>(() => new SessionClosed());
  }

}

#endregion Designer generated code
