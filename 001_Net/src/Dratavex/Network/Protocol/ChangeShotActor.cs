/*
 * Defines the ChangeShotActor message, a long Pid and an int MonsterSerial, along with the static
 * holder of its schema, and converts the message to and from protobuf binary form. The reflection
 * class parses its embedded descriptor once in its static constructor and links the single message
 * type to the ChangeShotActor class and its parser; ChangeShotActor.Descriptor reads back through
 * that holder. Serialising runs CalculateSize then WriteTo, parsing runs Parser into
 * MergeFrom(CodedInputStream), and both paths skip zero fields and keep unrecognised ones.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

/// <summary>Holds the descriptor of the ChangeShotActor schema.</summary>
public static class ChangeShotActorReflection {
  /// <summary>
  /// Assigned by the static constructor, which runs before any read of Descriptor can return.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  static ChangeShotActorReflection() {
    // Decodes the base64 schema bytes, builds the file descriptor with no dependency files, and
    // maps its one message to ChangeShotActor with properties Pid and MonsterSerial in field
    // order.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChVDaGFuZ2VTaG90QWN0b3IucHJvdG8iNQoPQ2hhbmdlU2hvdEFjdG9yEgsK",
          "A3BpZBgBIAEoAxIVCg1tb25zdGVyU2VyaWFsGAIgASgFQhuqAhhDYXNwaWFu",
          "Lk5ldHdvcmsuUHJvdG9jb2xiBnByb3RvMw=="));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ChangeShotActor), global::Dratavex.Network.Protocol.ChangeShotActor.Parser, new[]{ "Pid", "MonsterSerial" }, null, null, null)
        }));
  }

  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
}

#region Messages
public sealed class ChangeShotActor : pb::IMessage<ChangeShotActor> {
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ChangeShotActor() {
  }

  /// <summary>
  /// Copy constructor behind Clone; both scalars are copied by value, unknown fields through
  /// UnknownFieldSet.Clone.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ChangeShotActor(ChangeShotActor other) : this() {
    pid_ = other.pid_;
    monsterSerial_ = other.monsterSerial_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ChangeShotActor> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Dratavex.Network.Protocol.ChangeShotActorReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ChangeShotActor Clone() {
    return new ChangeShotActor(this);
  }

  /// <summary>Field number for the "pid" field.</summary>
  public const int PidFieldNumber = 1;
  /// <summary>
  /// Zero (0L) counts as unset in writing, sizing, hashing and merging.
  /// </summary>
  private long pid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public long Pid {
    get { return pid_; }
    set {
      pid_ = value;
    }
  }

  /// <summary>Field number for the "monsterSerial" field.</summary>
  public const int MonsterSerialFieldNumber = 2;
  private int monsterSerial_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int MonsterSerial {
    get { return monsterSerial_; }
    set {
      monsterSerial_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ChangeShotActor);
  }

  /// <summary>
  /// Both Pid and MonsterSerial plus the unknown fields must match; two null unknown sets count as
  /// equal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ChangeShotActor other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Pid != other.Pid) return false;
    if (MonsterSerial != other.MonsterSerial) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts at 1 and XORs in non-zero fields only, so a default message hashes to 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (Pid != 0L) hash ^= Pid.GetHashCode();
    if (MonsterSerial != 0) hash ^= MonsterSerial.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Pid goes under tag 8 as an int64 varint and MonsterSerial under tag 16. Pid = 1000 takes 1 + 2
  /// = 3 bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Pid != 0L) {
      output.WriteRawTag(8);
      output.WriteInt64(Pid);
    }
    if (MonsterSerial != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(MonsterSerial);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Has to agree with WriteTo byte for byte; a negative MonsterSerial is sign-extended and costs 1
  /// + 10 bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Pid != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Pid);
    }
    if (MonsterSerial != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MonsterSerial);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Non-zero fields in other overwrite these; zeros leave them unchanged, and null is ignored.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ChangeShotActor other) {
    if (other == null) {
      return;
    }
    if (other.Pid != 0L) {
      Pid = other.Pid;
    }
    if (other.MonsterSerial != 0) {
      MonsterSerial = other.MonsterSerial;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads until ReadTag returns 0; when a field appears more than once, the last value wins.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognised tags are stored so they are written back out.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Pid = input.ReadInt64();
          break;
        }
        case 16: {
          MonsterSerial = input.ReadInt32();
          break;
        }
      }
    }
  }

  private void ForceAot() {
    new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<ChangeShotActor, long>();
    new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<ChangeShotActor, int>();
  }

  private static readonly pb::MessageParser<ChangeShotActor> _parser = new pb::MessageParser<ChangeShotActor>(() => new ChangeShotActor());

}

#endregion

}

#endregion Designer generated code
