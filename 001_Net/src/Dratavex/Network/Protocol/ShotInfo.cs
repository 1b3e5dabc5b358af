/*
 * Carries one aiming and shot report as a protobuf message: pid, monster serial, two Vector2
 * values, power, shot duration and a list of skill ids. It converts that report to and from the
 * wire format. Scalars holding 0 or 0F and null Vector2 values are left out of WriteTo and
 * CalculateSize, and CalculateSize must count exactly the bytes WriteTo writes. Parsing through
 * Parser or MergeFrom(CodedInputStream) fills fields by tag and keeps unrecognised tags in
 * _unknownFields. MergeFrom(ShotInfo) overlays another message, merging nested vectors and
 * appending skill ids. The copy constructor behind Clone clones the nested messages and the list,
 * so a copy shares no mutable parts with its source.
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
  ///玩家瞄准出手信息
  /// </summary>
  public sealed class ShotInfo : pb::IMessage<ShotInfo> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShotInfo() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShotInfo(ShotInfo other) : this() {
      pid_ = other.pid_;
      monsterSerial_ = other.monsterSerial_;
      // Nested vectors are cloned when present and left null when absent, which keeps "not set"
      // apart from a zero vector.
      direction_ = other.direction_ != null ? other.direction_.Clone() : null;
      power_ = other.power_;
      arrivedPosition_ = other.arrivedPosition_ != null ? other.arrivedPosition_.Clone() : null;
      shotDuration_ = other.shotDuration_;
      // The copy gets its own list, so adding ids to one message never changes the other.
      skillIds_ = other.skillIds_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShotInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Dratavex.Network.Protocol.ShotInfoReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShotInfo Clone() {
      return new ShotInfo(this);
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

    /// <summary>Field number for the "monster_serial" field.</summary>
    public const int MonsterSerialFieldNumber = 2;
    private int monsterSerial_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MonsterSerial {
      get { return monsterSerial_; }
      set {
        monsterSerial_ = value;
      }
    }

    /// <summary>Field number for the "direction" field.</summary>
    public const int DirectionFieldNumber = 3;
    /// <summary>
    /// Null means the direction is absent; WriteTo, CalculateSize, Equals and GetHashCode all treat
    /// null as not set rather than as a zero vector.
    /// </summary>
    private global::Dratavex.Network.Protocol.Vector2 direction_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Dratavex.Network.Protocol.Vector2 Direction {
      get { return direction_; }
      set {
        direction_ = value;
      }
    }

    /// <summary>Field number for the "power" field.</summary>
    public const int PowerFieldNumber = 4;
    private float power_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Power {
      get { return power_; }
      set {
        power_ = value;
      }
    }

    /// <summary>Field number for the "arrived_position" field.</summary>
    public const int ArrivedPositionFieldNumber = 5;
    private global::Dratavex.Network.Protocol.Vector2 arrivedPosition_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Dratavex.Network.Protocol.Vector2 ArrivedPosition {
      get { return arrivedPosition_; }
      set {
        arrivedPosition_ = value;
      }
    }

    /// <summary>Field number for the "shot_duration" field.</summary>
    public const int ShotDurationFieldNumber = 6;
    private float shotDuration_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float ShotDuration {
      get { return shotDuration_; }
      set {
        shotDuration_ = value;
      }
    }

    /// <summary>Field number for the "skill_ids" field.</summary>
    public const int SkillIdsFieldNumber = 7;
    /// <summary>
    /// Tag 58 is field 7 with wire type 2 (length-delimited): (7 &lt;&lt; 3) | 2. With this tag the
    /// codec writes the ints packed, as one length-prefixed block.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_skillIds_codec
        = pb::FieldCodec.ForInt32(58);
    /// <summary>
    /// The list has only a getter and is never null; callers add or clear ids on it in place.
    /// </summary>
    private readonly pbc::RepeatedField<int> skillIds_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SkillIds {
      get { return skillIds_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ShotInfo);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ShotInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Pid != other.Pid) return false;
      if (MonsterSerial != other.MonsterSerial) return false;
      if (!object.Equals(Direction, other.Direction)) return false;
      // Floats compare by bit pattern, so two NaN values with the same bits are equal, while 0F
      // and -0F are not.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Power, other.Power)) return false;
      if (!object.Equals(ArrivedPosition, other.ArrivedPosition)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(ShotDuration, other.ShotDuration)) return false;
      // Lists are equal only when they hold the same ids in the same order.
      if(!skillIds_.Equals(other.skillIds_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Pid != 0L) hash ^= Pid.GetHashCode();
      if (MonsterSerial != 0) hash ^= MonsterSerial.GetHashCode();
      // Absent vectors and default scalars add nothing to the hash, so messages that differ only
      // in unset fields still hash alike.
      if (direction_ != null) hash ^= Direction.GetHashCode();
      if (Power != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Power);
      if (arrivedPosition_ != null) hash ^= ArrivedPosition.GetHashCode();
      if (ShotDuration != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(ShotDuration);
      // The list is XORed in even when empty, unlike the scalar fields.
      hash ^= skillIds_.GetHashCode();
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
      // Fields go out in field-number order. Each tag is (number << 3) | wire type: 8 and 16 are
      // varints for fields 1 and 2, 26 and 42 are length-delimited messages for 3 and 5, and 37
      // and 53 are fixed 32-bit floats for 4 and 6.
      if (Pid != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Pid);
      }
      if (MonsterSerial != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MonsterSerial);
      }
      if (direction_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Direction);
      }
      if (Power != 0F) {
        output.WriteRawTag(37);
        output.WriteFloat(Power);
      }
      if (arrivedPosition_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ArrivedPosition);
      }
      if (ShotDuration != 0F) {
        output.WriteRawTag(53);
        output.WriteFloat(ShotDuration);
      }
      // An empty list writes nothing; otherwise it writes one packed block under tag 58.
      skillIds_.WriteTo(output, _repeated_skillIds_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Pid != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Pid);
      }
      if (MonsterSerial != 0) {
        // A negative MonsterSerial is encoded as a ten-byte varint, so it adds 11 here.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MonsterSerial);
      }
      if (direction_ != null) {
        // ComputeMessageSize counts the nested vector's length prefix as well as its body, so only
        // the tag byte is added on top.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Direction);
      }
      if (Power != 0F) {
        // One tag byte plus a fixed four-byte float, so any nonzero Power, such as 1.5F, adds 5
        // bytes.
        size += 1 + 4;
      }
      if (arrivedPosition_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ArrivedPosition);
      }
      if (ShotDuration != 0F) {
        size += 1 + 4;
      }
      // Counts the packed block with its tag and length prefix, or zero for an empty list,
      // matching what WriteTo writes for the list.
      size += skillIds_.CalculateSize(_repeated_skillIds_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ShotInfo other) {
      if (other == null) {
        return;
      }
      if (other.Pid != 0L) {
        Pid = other.Pid;
      }
      if (other.MonsterSerial != 0) {
        MonsterSerial = other.MonsterSerial;
      }
      if (other.direction_ != null) {
        // A missing target vector is created first, and the source is then merged into it through
        // Vector2.MergeFrom. The reference is not copied, so the two messages never share one
        // nested object.
        if (direction_ == null) {
          direction_ = new global::Dratavex.Network.Protocol.Vector2();
        }
        Direction.MergeFrom(other.Direction);
      }
      if (other.Power != 0F) {
        Power = other.Power;
      }
      if (other.arrivedPosition_ != null) {
        if (arrivedPosition_ == null) {
          arrivedPosition_ = new global::Dratavex.Network.Protocol.Vector2();
        }
        ArrivedPosition.MergeFrom(other.ArrivedPosition);
      }
      if (other.ShotDuration != 0F) {
        ShotDuration = other.ShotDuration;
      }
      // Skill ids append instead of replacing, so merging [1, 2] into [3] gives [3, 1, 2], and
      // duplicates are kept.
      skillIds_.Add(other.skillIds_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are kept and written by WriteTo after all known fields.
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
          case 26: {
            // A repeated field 3 on the wire merges into the same Vector2 instead of replacing it;
            // tag 42 below does the same for field 5.
            if (direction_ == null) {
              direction_ = new global::Dratavex.Network.Protocol.Vector2();
            }
            input.ReadMessage(direction_);
            break;
          }
          case 37: {
            // Tag 37 carries a fixed four-byte float, read as is with no varint decoding.
            Power = input.ReadFloat();
            break;
          }
          case 42: {
            if (arrivedPosition_ == null) {
              arrivedPosition_ = new global::Dratavex.Network.Protocol.Vector2();
            }
            input.ReadMessage(arrivedPosition_);
            break;
          }
          case 53: {
            ShotDuration = input.ReadFloat();
            break;
          }
          case 58:
          // Tag 58 reads a packed block and tag 56, (7 << 3) | 0, reads a single unpacked varint.
          // Both are accepted so either encoding of field 7 parses, and both append to the list.
          case 56: {
            skillIds_.AddEntriesFrom(input, _repeated_skillIds_codec);
            break;
          }
        }
      }
    }

    private void ForceAot() {
      new pbr::ReflectionUtil.ReflectionHelper<ShotInfo, long>();
      new pbr::ReflectionUtil.ReflectionHelper<ShotInfo, int>();
      new pbr::ReflectionUtil.ReflectionHelper<ShotInfo, global::Dratavex.Network.Protocol.Vector2>();
      new pbr::ReflectionUtil.ReflectionHelper<ShotInfo, float>();
      new pbr::ReflectionUtil.ReflectionHelper<ShotInfo, global::Dratavex.Network.Protocol.Vector2>();
      new pbr::ReflectionUtil.ReflectionHelper<ShotInfo, float>();
      new pbr::ReflectionUtil.ReflectionHelper<ShotInfo, pbc::RepeatedField<int>>();
    }
    private static readonly pb::MessageParser<ShotInfo> _parser = new pb::MessageParser<ShotInfo>(() => new ShotInfo());
  }

  #endregion

}

#endregion Designer generated code
