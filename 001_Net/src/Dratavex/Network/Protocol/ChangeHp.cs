/*
 * Holds a message with a team, an integer reason and a list of serial/HP-delta pairs, plus the
 * nested pair message, and converts both to and from the protobuf binary wire format. Writing goes
 * through CalculateSize and then WriteTo. Reading goes through Parser into
 * MergeFrom(CodedInputStream), which dispatches on each wire tag and keeps unrecognised fields so
 * they are written back out unchanged. Fields at their default (Unknown team, zero numbers, empty
 * list) are skipped when writing, sizing and hashing, and MergeFrom(ChangeHp) does not copy them,
 * so a default never overwrites a set value during a merge.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

#region Messages
/// <summary>
/// Mutable message: Team and Reason change through setters, and DeltaHps is edited in place because
/// the list property has no setter.
/// </summary>
public sealed class ChangeHp : pb::IMessage<ChangeHp> {
  /// <summary>
  /// Holds fields read under tags this class has no case for; stays null until one arrives and is
  /// written after the known fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ChangeHp() {
  }

  /// <summary>
  /// Copy constructor behind Clone. Scalars are copied by value and the pair list goes through
  /// RepeatedField.Clone, so adding to or removing from the copy's list leaves the original's list
  /// unchanged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ChangeHp(ChangeHp other) : this() {
    team_ = other.team_;
    reason_ = other.reason_;
    deltaHps_ = other.deltaHps_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Shared parser whose factory makes an empty ChangeHp that MergeFrom then fills; read messages
  /// with Parser.ParseFrom.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ChangeHp> Parser { get { return _parser; } }

  /// <summary>
  /// Schema for this message: the first message type in the ChangeHpReflection file descriptor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Dratavex.Network.Protocol.ChangeHpReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ChangeHp Clone() {
    return new ChangeHp(this);
  }

  /// <summary>Field number for the "team" field.</summary>
  public const int TeamFieldNumber = 1;
  /// <summary>
  /// TeamType.Unknown is the value every method below treats as unset.
  /// </summary>
  private global::Dratavex.Network.Protocol.TeamType team_ = global::Dratavex.Network.Protocol.TeamType.Unknown;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Dratavex.Network.Protocol.TeamType Team {
    get { return team_; }
    set {
      team_ = value;
    }
  }

  /// <summary>Field number for the "reason" field.</summary>
  public const int ReasonFieldNumber = 2;
  private int reason_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Reason {
    get { return reason_; }
    set {
      reason_ = value;
    }
  }

  /// <summary>Field number for the "deltaHps" field.</summary>
  public const int DeltaHpsFieldNumber = 3;
  /// <summary>
  /// Codec for field 3 under wire tag 26, which is (3 &lt;&lt; 3) | 2, field 3 with the
  /// length-delimited wire type; each pair is written as its own embedded message.
  /// </summary>
  private static readonly pb::FieldCodec<global::Dratavex.Network.Protocol.ChangeHp.Types.SerialDeltaHpPair> _repeated_deltaHps_codec
      = pb::FieldCodec.ForMessage(26, global::Dratavex.Network.Protocol.ChangeHp.Types.SerialDeltaHpPair.Parser);
  /// <summary>
  /// Readonly, so one list instance lives as long as the message, and MergeFrom appends to it
  /// rather than replacing it.
  /// </summary>
  private readonly pbc::RepeatedField<global::Dratavex.Network.Protocol.ChangeHp.Types.SerialDeltaHpPair> deltaHps_ = new pbc::RepeatedField<global::Dratavex.Network.Protocol.ChangeHp.Types.SerialDeltaHpPair>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::Dratavex.Network.Protocol.ChangeHp.Types.SerialDeltaHpPair> DeltaHps {
    get { return deltaHps_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ChangeHp);
  }

  /// <summary>
  /// Same instance gives true and null gives false. Otherwise Team, Reason, the pair lists compared
  /// element by element in order, and the unknown fields must all match; two null unknown sets
  /// count as equal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ChangeHp other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Team != other.Team) return false;
    if (Reason != other.Reason) return false;
    if(!deltaHps_.Equals(other.deltaHps_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts at 1 and XORs in each non-default scalar's hash, the list's hash and the unknown fields
  /// when present, so an all-default message hashes to 1 XOR the empty list's hash.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (Team != global::Dratavex.Network.Protocol.TeamType.Unknown) hash ^= Team.GetHashCode();
    if (Reason != 0) hash ^= Reason.GetHashCode();
    hash ^= deltaHps_.GetHashCode();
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
  /// Writes in field-number order: Team as a varint after tag 8, which is (1 &lt;&lt; 3) | 0,
  /// Reason after tag 16, which is (2 &lt;&lt; 3) | 0, then each pair, then unknown fields. An
  /// all-default message writes zero bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Team != global::Dratavex.Network.Protocol.TeamType.Unknown) {
      output.WriteRawTag(8);
      output.WriteEnum((int) Team);
    }
    if (Reason != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Reason);
    }
    deltaHps_.WriteTo(output, _repeated_deltaHps_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must count exactly what WriteTo writes: one tag byte plus the varint length for each set
  /// scalar. Reason = 300 needs a 2-byte varint, so 3 bytes; a negative Reason is sign-extended to
  /// a 10-byte varint, so 11.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Team != global::Dratavex.Network.Protocol.TeamType.Unknown) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Team);
    }
    if (Reason != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Reason);
    }
    // Each pair costs its tag byte, a length prefix and its body; a 2-byte pair adds 1 + 1 + 2 =
    // 4.
    size += deltaHps_.CalculateSize(_repeated_deltaHps_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Null is ignored. Non-default scalars in other overwrite these, while defaults leave existing
  /// values alone: Reason 5 merged with Reason 0 stays 5. Pairs are appended, so merging the same
  /// message twice duplicates them.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ChangeHp other) {
    if (other == null) {
      return;
    }
    if (other.Team != global::Dratavex.Network.Protocol.TeamType.Unknown) {
      Team = other.Team;
    }
    if (other.Reason != 0) {
      Reason = other.Reason;
    }
    deltaHps_.Add(other.deltaHps_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognised tags are stored, not dropped, so a message relayed on keeps its extra
          // fields.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // The enum cast does no range check, so a number TeamType does not declare is stored as
          // read.
          team_ = (global::Dratavex.Network.Protocol.TeamType) input.ReadEnum();
          break;
        }
        case 16: {
          Reason = input.ReadInt32();
          break;
        }
        case 26: {
          deltaHps_.AddEntriesFrom(input, _repeated_deltaHps_codec);
          break;
        }
      }
    }
  }

  /// <summary>
  /// Constructs a ReflectionHelper for each pairing of ChangeHp with one of its field types.
  /// </summary>
  private void ForceAot() {
    new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<ChangeHp, TeamType>();
    new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<ChangeHp, int>();
    new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<ChangeHp, Google.Protobuf.Collections.RepeatedField<ChangeHp.Types.SerialDeltaHpPair>>();
  }

  private static readonly pb::MessageParser<ChangeHp> _parser = new pb::MessageParser<ChangeHp>(() => new ChangeHp());

  #region Nested types
  /// <summary>Container for nested types declared in the ChangeHp message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Types {
    /// <summary>
    /// One DeltaHps entry, an int Serial and an int DeltaHp, encoded under the same
    /// default-skipping rules as the outer message.
    /// </summary>
    public sealed class SerialDeltaHpPair : pb::IMessage<SerialDeltaHpPair> {
      private pb::UnknownFieldSet _unknownFields;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public SerialDeltaHpPair() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public SerialDeltaHpPair(SerialDeltaHpPair other) : this() {
        serial_ = other.serial_;
        deltaHp_ = other.deltaHp_;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pb::MessageParser<SerialDeltaHpPair> Parser { get { return _parser; } }

      /// <summary>
      /// Schema for the pair: the first nested type of ChangeHp's descriptor.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static pbr::MessageDescriptor Descriptor {
        get { return global::Dratavex.Network.Protocol.ChangeHp.Descriptor.NestedTypes[0]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public SerialDeltaHpPair Clone() {
        return new SerialDeltaHpPair(this);
      }

      /// <summary>Field number for the "serial" field.</summary>
      public const int SerialFieldNumber = 1;
      private int serial_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int Serial {
        get { return serial_; }
        set {
          serial_ = value;
        }
      }

      /// <summary>Field number for the "deltaHp" field.</summary>
      public const int DeltaHpFieldNumber = 2;
      private int deltaHp_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int DeltaHp {
        get { return deltaHp_; }
        set {
          deltaHp_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override bool Equals(object other) {
        return Equals(other as SerialDeltaHpPair);
      }

      /// <summary>
      /// Serial and DeltaHp must match along with the unknown fields; the instance and null checks
      /// run first.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public bool Equals(SerialDeltaHpPair other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (Serial != other.Serial) return false;
        if (DeltaHp != other.DeltaHp) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override int GetHashCode() {
        int hash = 1;
        if (Serial != 0) hash ^= Serial.GetHashCode();
        if (DeltaHp != 0) hash ^= DeltaHp.GetHashCode();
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
      /// Tag 8 carries Serial and tag 16 carries DeltaHp. A negative DeltaHp such as -20 costs 11
      /// bytes, tag plus a 10-byte sign-extended varint.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void WriteTo(pb::CodedOutputStream output) {
        if (Serial != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(Serial);
        }
        if (DeltaHp != 0) {
          output.WriteRawTag(16);
          output.WriteInt32(DeltaHp);
        }
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      /// <summary>
      /// Mirrors WriteTo: Serial = 5 with DeltaHp = 0 gives 1 + 1 = 2 bytes, and the zero DeltaHp
      /// adds nothing.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public int CalculateSize() {
        int size = 0;
        if (Serial != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(Serial);
        }
        if (DeltaHp != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(DeltaHp);
        }
        if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      /// <summary>
      /// A zero in other never clears a value here, so a pair cannot be reset to zero by merging.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(SerialDeltaHpPair other) {
        if (other == null) {
          return;
        }
        if (other.Serial != 0) {
          Serial = other.Serial;
        }
        if (other.DeltaHp != 0) {
          DeltaHp = other.DeltaHp;
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      /// <summary>
      /// Loops to end of input, and a repeated tag keeps its last value.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Unrecognised fields are kept for round-trip writing.
              _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              Serial = input.ReadInt32();
              break;
            }
            case 16: {
              DeltaHp = input.ReadInt32();
              break;
            }
          }
        }
      }

      private void ForceAot() {
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<SerialDeltaHpPair, int>();
        new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<SerialDeltaHpPair, int>();
      }

      private static readonly pb::MessageParser<SerialDeltaHpPair> _parser = new pb::MessageParser<SerialDeltaHpPair>(() => new SerialDeltaHpPair());
    }

  }
  #endregion

}

#endregion

}

#endregion Designer generated code
