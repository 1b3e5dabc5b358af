/*
 * Defines a result message with ten fields numbered 1 through 10. These are a TeamType named Won;
 * eight 32-bit integers for damage-rate counts, EloDelta, elixir, gold, disc capsule id and count,
 * and empty cubes; and a ConnectionLost flag. The reflection holder builds the descriptor after
 * loading the TeamType descriptor it depends on. The message writes a field only when it differs
 * from its default, with TeamType.Attack serving as the enum default. It reads fields by tag
 * through MergeFrom(CodedInputStream), and unrecognized fields are kept and written back
 * unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ArenaResult.proto</summary>
  public static class ArenaResultReflection {

    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first read of Descriptor. It turns the embedded bytes into a
    /// FileDescriptor and binds ArenaResult, its Parser and one property name per field to it.
    /// </summary>
    static ArenaResultReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChFBcmVuYVJlc3VsdC5wcm90bxoOVGVhbVR5cGUucHJvdG8ikQIKC0FyZW5h",
            "UmVzdWx0EhYKA3dvbhgBIAEoDjIJLlRlYW1UeXBlEh8KF2FjaGlldmVkRGFt",
            "YWdlUmF0ZUNvdW50GAIgASgFEiAKGGFjaGlldmVkRGFtYWdlUmF0ZUVsaXhp",
            "chgDIAEoBRIQCghlbG9EZWx0YRgEIAEoBRIUCgxyZXdhcmRFbGl4aXIYBSAB",
            "KAUSEgoKcmV3YXJkR29sZBgGIAEoBRIbChNyZXdhcmREaXNjQ2Fwc3VsZUlk",
            "GAcgASgFEh4KFnJld2FyZERpc2NDYXBzdWxlQ291bnQYCCABKAUSFgoOZW1w",
            "dHlDdWJlQ291bnQYCSABKAUSFgoOY29ubmVjdGlvbkxvc3QYCiABKAhCG6oC",
            "GENhc3BpYW4uTmV0d29yay5Qcm90b2NvbGIGcHJvdG8z"));
      // Reading TeamTypeReflection.Descriptor here runs that holder's initializer first, so the
      // TeamType enum is resolved before this descriptor is built on top of it.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Dratavex.Network.Protocol.TeamTypeReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ArenaResult), global::Dratavex.Network.Protocol.ArenaResult.Parser, new[]{ "Won", "AchievedDamageRateCount", "AchievedDamageRateElixir", "EloDelta", "RewardElixir", "RewardGold", "RewardDiscCapsuleId", "RewardDiscCapsuleCount", "EmptyCubeCount", "ConnectionLost" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  public sealed class ArenaResult : pb::IMessage<ArenaResult> {
    /// <summary>
    /// Holds fields with tags this type does not handle. It is null until one is read, and is then
    /// copied, compared, hashed, merged and written, so those fields pass through unchanged.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ArenaResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ArenaResult(ArenaResult other) : this() {
      won_ = other.won_;
      achievedDamageRateCount_ = other.achievedDamageRateCount_;
      achievedDamageRateElixir_ = other.achievedDamageRateElixir_;
      eloDelta_ = other.eloDelta_;
      rewardElixir_ = other.rewardElixir_;
      rewardGold_ = other.rewardGold_;
      rewardDiscCapsuleId_ = other.rewardDiscCapsuleId_;
      rewardDiscCapsuleCount_ = other.rewardDiscCapsuleCount_;
      emptyCubeCount_ = other.emptyCubeCount_;
      connectionLost_ = other.connectionLost_;
      // The unknown set is cloned, not shared; every other field is a value type and is copied
      // directly.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ArenaResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Dratavex.Network.Protocol.ArenaResultReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ArenaResult Clone() {
      return new ArenaResult(this);
    }

    /// <summary>Field number for the "won" field.</summary>
    public const int WonFieldNumber = 1;
    /// <summary>
    /// Starts at TeamType.Attack, which every method below treats as the default: it is not hashed,
    /// written or merged. A Won of Attack and an unset Won therefore look the same on the wire.
    /// </summary>
    private global::Dratavex.Network.Protocol.TeamType won_ = global::Dratavex.Network.Protocol.TeamType.Attack;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Dratavex.Network.Protocol.TeamType Won {
      get { return won_; }
      set {
        won_ = value;
      }
    }

    /// <summary>Field number for the "achievedDamageRateCount" field.</summary>
    public const int AchievedDamageRateCountFieldNumber = 2;
    private int achievedDamageRateCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AchievedDamageRateCount {
      get { return achievedDamageRateCount_; }
      set {
        achievedDamageRateCount_ = value;
      }
    }

    /// <summary>Field number for the "achievedDamageRateElixir" field.</summary>
    public const int AchievedDamageRateElixirFieldNumber = 3;
    private int achievedDamageRateElixir_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AchievedDamageRateElixir {
      get { return achievedDamageRateElixir_; }
      set {
        achievedDamageRateElixir_ = value;
      }
    }

    /// <summary>Field number for the "eloDelta" field.</summary>
    public const int EloDeltaFieldNumber = 4;
    private int eloDelta_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EloDelta {
      get { return eloDelta_; }
      set {
        eloDelta_ = value;
      }
    }

    /// <summary>Field number for the "rewardElixir" field.</summary>
    public const int RewardElixirFieldNumber = 5;
    private int rewardElixir_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RewardElixir {
      get { return rewardElixir_; }
      set {
        rewardElixir_ = value;
      }
    }

    /// <summary>Field number for the "rewardGold" field.</summary>
    public const int RewardGoldFieldNumber = 6;
    private int rewardGold_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RewardGold {
      get { return rewardGold_; }
      set {
        rewardGold_ = value;
      }
    }

    /// <summary>Field number for the "rewardDiscCapsuleId" field.</summary>
    public const int RewardDiscCapsuleIdFieldNumber = 7;
    private int rewardDiscCapsuleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RewardDiscCapsuleId {
      get { return rewardDiscCapsuleId_; }
      set {
        rewardDiscCapsuleId_ = value;
      }
    }

    /// <summary>Field number for the "rewardDiscCapsuleCount" field.</summary>
    public const int RewardDiscCapsuleCountFieldNumber = 8;
    private int rewardDiscCapsuleCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RewardDiscCapsuleCount {
      get { return rewardDiscCapsuleCount_; }
      set {
        rewardDiscCapsuleCount_ = value;
      }
    }

    /// <summary>Field number for the "emptyCubeCount" field.</summary>
    public const int EmptyCubeCountFieldNumber = 9;
    private int emptyCubeCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EmptyCubeCount {
      get { return emptyCubeCount_; }
      set {
        emptyCubeCount_ = value;
      }
    }

    /// <summary>Field number for the "connectionLost" field.</summary>
    public const int ConnectionLostFieldNumber = 10;
    private bool connectionLost_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ConnectionLost {
      get { return connectionLost_; }
      set {
        connectionLost_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ArenaResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ArenaResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the ten fields in number order and then the unknown sets. The first mismatch
      // returns false.
      if (Won != other.Won) return false;
      if (AchievedDamageRateCount != other.AchievedDamageRateCount) return false;
      if (AchievedDamageRateElixir != other.AchievedDamageRateElixir) return false;
      if (EloDelta != other.EloDelta) return false;
      if (RewardElixir != other.RewardElixir) return false;
      if (RewardGold != other.RewardGold) return false;
      if (RewardDiscCapsuleId != other.RewardDiscCapsuleId) return false;
      if (RewardDiscCapsuleCount != other.RewardDiscCapsuleCount) return false;
      if (EmptyCubeCount != other.EmptyCubeCount) return false;
      if (ConnectionLost != other.ConnectionLost) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Each field is mixed in only when it differs from its default (Attack, 0 or false), so a
      // default field hashes the same as an absent one, in line with Equals.
      if (Won != global::Dratavex.Network.Protocol.TeamType.Attack) hash ^= Won.GetHashCode();
      if (AchievedDamageRateCount != 0) hash ^= AchievedDamageRateCount.GetHashCode();
      if (AchievedDamageRateElixir != 0) hash ^= AchievedDamageRateElixir.GetHashCode();
      if (EloDelta != 0) hash ^= EloDelta.GetHashCode();
      if (RewardElixir != 0) hash ^= RewardElixir.GetHashCode();
      if (RewardGold != 0) hash ^= RewardGold.GetHashCode();
      if (RewardDiscCapsuleId != 0) hash ^= RewardDiscCapsuleId.GetHashCode();
      if (RewardDiscCapsuleCount != 0) hash ^= RewardDiscCapsuleCount.GetHashCode();
      if (EmptyCubeCount != 0) hash ^= EmptyCubeCount.GetHashCode();
      if (ConnectionLost != false) hash ^= ConnectionLost.GetHashCode();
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
      // Each tag is the field number times eight plus wire type 0 (varint), so field 1 gives 8 and
      // field 10 gives 80. Fields are written in ascending number order, and only when they differ
      // from their defaults.
      if (Won != global::Dratavex.Network.Protocol.TeamType.Attack) {
        output.WriteRawTag(8);
        // The enum goes out as its underlying int.
        output.WriteEnum((int) Won);
      }
      if (AchievedDamageRateCount != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(AchievedDamageRateCount);
      }
      if (AchievedDamageRateElixir != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(AchievedDamageRateElixir);
      }
      if (EloDelta != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(EloDelta);
      }
      if (RewardElixir != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(RewardElixir);
      }
      if (RewardGold != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(RewardGold);
      }
      if (RewardDiscCapsuleId != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(RewardDiscCapsuleId);
      }
      if (RewardDiscCapsuleCount != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(RewardDiscCapsuleCount);
      }
      if (EmptyCubeCount != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(EmptyCubeCount);
      }
      if (ConnectionLost != false) {
        output.WriteRawTag(80);
        output.WriteBool(ConnectionLost);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Won != global::Dratavex.Network.Protocol.TeamType.Attack) {
        // Each size is one tag byte plus the varint length. For example, RewardGold = 150 needs
        // two varint bytes because it is at least 128, for a total of 3.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Won);
      }
      if (AchievedDamageRateCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AchievedDamageRateCount);
      }
      if (AchievedDamageRateElixir != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AchievedDamageRateElixir);
      }
      if (EloDelta != 0) {
        // A negative EloDelta costs ten varint bytes because int32 is sign-extended, so -5 adds 1
        // + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EloDelta);
      }
      if (RewardElixir != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardElixir);
      }
      if (RewardGold != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardGold);
      }
      if (RewardDiscCapsuleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardDiscCapsuleId);
      }
      if (RewardDiscCapsuleCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardDiscCapsuleCount);
      }
      if (EmptyCubeCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EmptyCubeCount);
      }
      if (ConnectionLost != false) {
        // One tag byte plus one byte for true; false never reaches this line.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ArenaResult other) {
      if (other == null) {
        return;
      }
      // Only values that differ from their defaults overwrite. An incoming Attack, a zero or a
      // false leaves the current value in place, so this merge cannot clear a field.
      if (other.Won != global::Dratavex.Network.Protocol.TeamType.Attack) {
        Won = other.Won;
      }
      if (other.AchievedDamageRateCount != 0) {
        AchievedDamageRateCount = other.AchievedDamageRateCount;
      }
      if (other.AchievedDamageRateElixir != 0) {
        AchievedDamageRateElixir = other.AchievedDamageRateElixir;
      }
      if (other.EloDelta != 0) {
        EloDelta = other.EloDelta;
      }
      if (other.RewardElixir != 0) {
        RewardElixir = other.RewardElixir;
      }
      if (other.RewardGold != 0) {
        RewardGold = other.RewardGold;
      }
      if (other.RewardDiscCapsuleId != 0) {
        RewardDiscCapsuleId = other.RewardDiscCapsuleId;
      }
      if (other.RewardDiscCapsuleCount != 0) {
        RewardDiscCapsuleCount = other.RewardDiscCapsuleCount;
      }
      if (other.EmptyCubeCount != 0) {
        EmptyCubeCount = other.EmptyCubeCount;
      }
      if (other.ConnectionLost != false) {
        ConnectionLost = other.ConnectionLost;
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which stops the loop. Unlike MergeFrom(ArenaResult),
      // each case here assigns whatever value it reads, including zero or false, and a repeated
      // field keeps its last value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The number read is cast straight to TeamType with no range check. A number the enum
            // does not name is kept in Won as that number rather than moved to unknown fields.
            won_ = (global::Dratavex.Network.Protocol.TeamType) input.ReadEnum();
            break;
          }
          case 16: {
            AchievedDamageRateCount = input.ReadInt32();
            break;
          }
          case 24: {
            AchievedDamageRateElixir = input.ReadInt32();
            break;
          }
          case 32: {
            EloDelta = input.ReadInt32();
            break;
          }
          case 40: {
            RewardElixir = input.ReadInt32();
            break;
          }
          case 48: {
            RewardGold = input.ReadInt32();
            break;
          }
          case 56: {
            RewardDiscCapsuleId = input.ReadInt32();
            break;
          }
          case 64: {
            RewardDiscCapsuleCount = input.ReadInt32();
            break;
          }
          case 72: {
            EmptyCubeCount = input.ReadInt32();
            break;
          }
          case 80: {
            ConnectionLost = input.ReadBool();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Constructs a ReflectionHelper closed over this message for each field type in field order:
    /// TeamType, then int eight times for fields 2 through 9, then bool.
    /// </summary>
    private void ForceAot() {
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, TeamType>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, int>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, int>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, int>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, int>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, int>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, int>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, int>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, int>();
      new pbr::ReflectionUtil.ReflectionHelper<ArenaResult, bool>();
    }

    #region Static variables
    /// <summary>
    /// A single parser shared by the type. Its factory makes a fresh empty ArenaResult for each
    /// parse, so parsed instances share no state.
    /// </summary>
    private static readonly pb::MessageParser<ArenaResult> _parser = new pb::MessageParser<ArenaResult>(() => new ArenaResult());
    #endregion

  }

  #endregion

}

#endregion Designer generated code
