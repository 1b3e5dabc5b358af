#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {
  
  /// <summary>Holder for reflection information generated from ShotResult.proto</summary>
  public static class ShotResultReflection {

    #region Descriptor
    /// <summary>File descriptor for ShotResult.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the cached descriptor without doing any work. Every call returns the same
      // instance, because the field is assigned once by the static constructor and no other code
      // shown writes to it.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor below. Because the runtime runs that constructor
    /// before the first access to Descriptor, a caller never sees this field null unless that
    /// constructor threw.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The CLR runs this constructor once per application domain, under its own lock, before the
    /// class is first used. If decoding or descriptor building throws, callers get a
    /// TypeInitializationException, and every later use of this class fails the same way.
    /// </summary>
    static ShotResultReflection() {
      // string.Concat joins the fragments into a single base64 text, and Convert.FromBase64String
      // throws FormatException if the joined text is not valid base64. The fragments only split
      // the text for layout, so each one must stay exactly as written and in this order; changing
      // any character changes the decoded descriptor bytes.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChBTaG90UmVzdWx0LnByb3RvGg1WZWN0b3IyLnByb3RvGhVTa2lsbFJlc3Vs",
            "dEluZm8ucHJvdG8i/BUKClNob3RSZXN1bHQSCwoDcGlkGAEgASgDEhUKDW1v",
            "bnN0ZXJTZXJpYWwYAiABKAUSKwoJcG9zaXRpb25zGAMgAygLMhguU2hvdFJl",
            "c3VsdC5Qb3NpdGlvbkluZm8SLwoLZnJlZXplSW5mb3MYBCADKAsyGi5TaG90",
            "UmVzdWx0Lk1vdmVGcmVlemVJbmZvEjMKD21vdmVFeHRlbmRJbmZvcxgFIAMo",
            "CzIaLlNob3RSZXN1bHQuTW92ZUV4dGVuZEluZm8SMQoIaGl0SW5mb3MYBiAD",
            "KAsyHy5TaG90UmVzdWx0Lk5vcm1hbEhpdERhbWFnZUluZm8SQQoUY29tYm9B",
            "Y3Rpb25BY3RpdmF0ZXMYByADKAsyIy5TaG90UmVzdWx0LkNvbWJvQWN0aW9u",
            "QWN0aXZhdGVJbmZvEj0KEmNvbWJvQWN0aW9uRXh0ZW5kcxgIIAMoCzIhLlNo",
            "b3RSZXN1bHQuQ29tYm9BY3Rpb25FeHRlbmRJbmZvEj0KEmNvbWJvQWN0aW9u",
            "RGFtYWdlcxgJIAMoCzIhLlNob3RSZXN1bHQuQ29tYm9BY3Rpb25EYW1hZ2VJ",
            "bmZvEjUKEG1vbnN0ZXJTeW5jSW5mb3MYCiADKAsyGy5TaG90UmVzdWx0Lk1v",
            "bnN0ZXJTeW5jSW5mbxI1ChBhY3RpdmVTa2lsbEluZm9zGAsgAygLMhsuU2hv",
            "dFJlc3VsdC5BY3RpdmVTa2lsbEluZm8SGQoRVGVhbVdoaXRlUmFnZU1vZGUY",
            "DCABKAgSGQoRVGVhbUJsYWNrUmFnZU1vZGUYDSABKAgSGgoSVGVhbVdoaXRl",
            "RmFpbnRUdXJuGA4gASgFEhoKElRlYW1CbGFja0ZhaW50VHVybhgPIAEoBRI5",
            "ChRhY3RpdmVUcmFwU2tpbGxJbmZvcxgQIAMoCzIbLlNob3RSZXN1bHQuQWN0",
            "aXZlU2tpbGxJbmZvEhsKE1RlYW1CbGFja1RyYXBGYWlsZWQYESABKAgSGwoT",
            "VGVhbVdoaXRlVHJhcEZhaWxlZBgSIAEoCBI9ChJzbGluZ0FjdGlvbkV4dGVu",
            "ZHMYEyADKAsyIS5TaG90UmVzdWx0LlNsaW5nQWN0aW9uRXh0ZW5kSW5mbxI9",
            "ChJzbGluZ0FjdGlvbkRhbWFnZXMYFCADKAsyIS5TaG90UmVzdWx0LlNsaW5n",
            "QWN0aW9uRGFtYWdlSW5mbxJBChRzbGluZ0FjdGlvbkFjdGl2YXRlcxgVIAMo",
            "CzIjLlNob3RSZXN1bHQuU2xpbmdBY3Rpb25BY3RpdmF0ZUluZm8SMwoMc2tp",
            "bGxSZXN1bHRzGBYgAygLMh0uU2hvdFJlc3VsdC5Ta2lsbFJlc3VsdHNFbnRy",
            "eRInCgdzdW1tb25zGBcgAygLMhYuU2hvdFJlc3VsdC5TdW1tb25JbmZvEhYK",
            "DmRlc3Ryb3lTdW1tb25zGBggAygFEkMKFXN1bW1vbmVyQWN0aW9uUmVzdWx0",
            "cxgZIAMoCzIkLlNob3RSZXN1bHQuU3VtbW9uZXJBY3Rpb25SZXN1bHRJbmZv",
            "EhcKD0ludGVydmFsQWN0aW9ucxgaIAMoBRItCgpTaXR1YXRpb25zGBsgAygL",
            "MhkuU2hvdFJlc3VsdC5TaXR1YXRpb25JbmZvGn8KDFBvc2l0aW9uSW5mbxIS",
            "CgpmcmFtZUNvdW50GAEgASgFEhMKC293bmVyU2VyaWFsGAIgASgFEhoKCHBv",
            "c2l0aW9uGAMgASgLMgguVmVjdG9yMhIbCglkaXJlY3Rpb24YBCABKAsyCC5W",
            "ZWN0b3IyEg0KBXNwZWVkGAUgASgCGloKDk1vdmVGcmVlemVJbmZvEhMKC293",
            "bmVyU2VyaWFsGAEgASgFEhIKCnN0YXJ0RnJhbWUYAiABKAUSEAoIZW5kRnJh",
            "bWUYAyABKAUSDQoFc3BlZWQYBCABKAIaSgoOTW92ZUV4dGVuZEluZm8SEwoL",
            "b3duZXJTZXJpYWwYASABKAUSEgoKZnJhbWVDb3VudBgCIAEoBRIPCgdkYW1w",
            "aW5nGAMgASgCGn8KE05vcm1hbEhpdERhbWFnZUluZm8SEgoKZnJhbWVDb3Vu",
            "dBgBIAEoBRIUCgx0YXJnZXRTZXJpYWwYAiABKAUSDgoGZGFtYWdlGAMgASgF",
            "EhIKCmJhY2tBdHRhY2sYBCABKAgSGgoIaGl0UG9pbnQYBSABKAsyCC5WZWN0",
            "b3IyGkMKF0NvbWJvQWN0aW9uQWN0aXZhdGVJbmZvEhIKCmZyYW1lQ291bnQY",
            "ASABKAUSFAoMdGFyZ2V0U2VyaWFsGAIgASgFGkMKF1NsaW5nQWN0aW9uQWN0",
            "aXZhdGVJbmZvEhIKCmZyYW1lQ291bnQYASABKAUSFAoMdGFyZ2V0U2VyaWFs",
            "GAIgASgFGoEBChVDb21ib0FjdGlvbkV4dGVuZEluZm8SEgoKZnJhbWVDb3Vu",
            "dBgBIAEoBRITCgtvd25lclNlcmlhbBgCIAEoBRINCgVpbmRleBgDIAEoBRIU",
            "Cgx0YXJnZXRTZXJpYWwYBCABKAUSGgoIcG9zaXRpb24YBSABKAsyCC5WZWN0",
            "b3IyGnUKFUNvbWJvQWN0aW9uRGFtYWdlSW5mbxISCgpmcmFtZUNvdW50GAEg",
            "ASgFEhMKC293bmVyU2VyaWFsGAIgASgFEg0KBWluZGV4GAMgASgFEhQKDHRh",
            "cmdldFNlcmlhbBgEIAEoBRIOCgZkYW1hZ2UYBSABKAUagQEKFVNsaW5nQWN0",
            "aW9uRXh0ZW5kSW5mbxISCgpmcmFtZUNvdW50GAEgASgFEhMKC293bmVyU2Vy",
            "aWFsGAIgASgFEg0KBWluZGV4GAMgASgFEhQKDHRhcmdldFNlcmlhbBgEIAEo",
            "BRIaCghwb3NpdGlvbhgFIAEoCzIILlZlY3RvcjIadQoVU2xpbmdBY3Rpb25E",
            "YW1hZ2VJbmZvEhIKCmZyYW1lQ291bnQYASABKAUSEwoLb3duZXJTZXJpYWwY",
            "AiABKAUSDQoFaW5kZXgYAyABKAUSFAoMdGFyZ2V0U2VyaWFsGAQgASgFEg4K",
            "BmRhbWFnZRgFIAEoBRqFAQoPTW9uc3RlclN5bmNJbmZvEg4KBnNlcmlhbBgB",
            "IAEoBRINCgVsZXZlbBgCIAEoBRIKCgJocBgDIAEoAhIOCgZzaGllbGQYBCAB",
            "KAISGgoIcG9zaXRpb24YBSABKAsyCC5WZWN0b3IyEhsKCWRpcmVjdGlvbhgG",
            "IAEoCzIILlZlY3RvcjIaPAoPQWN0aXZlU2tpbGxJbmZvEg4KBnNlcmlhbBgB",
            "IAEoBRIKCgJpZBgCIAEoBRINCgVsZXZlbBgDIAEoBRqCAQoKU3VtbW9uSW5m",
            "bxITCgtvd25lclNlcmlhbBgBIAEoBRIOCgZzZXJpYWwYAiABKAUSCgoCaWQY",
            "AyABKAUSCgoCaHAYBCABKAUSGgoIcG9zaXRpb24YBSABKAsyCC5WZWN0b3Iy",
            "EhsKCWRpcmVjdGlvbhgGIAEoCzIILlZlY3RvcjIaQAoYU3VtbW9uZXJBY3Rp",
            "b25SZXN1bHRJbmZvEhQKDHRhcmdldFNlcmlhbBgBIAEoBRIOCgZkYW1hZ2UY",
            "AiABKAUaLAoNU2l0dWF0aW9uSW5mbxIMCgR0eXBlGAEgASgFEg0KBWZyYW1l",
            "GAIgASgFGkkKEVNraWxsUmVzdWx0c0VudHJ5EgsKA2tleRgBIAEoAxIjCgV2",
            "YWx1ZRgCIAEoCzIULlNraWxsUmVzdWx0SW5mb0xpc3Q6AjgBQhuqAhhDYXNw",
            "aWFuLk5ldHdvcmsuUHJvdG9jb2xiBnByb3RvMw=="));
      // FromGeneratedCode parses the bytes and links them against the dependency descriptors
      // passed in the array, which must match the imports declared inside those bytes. Reading
      // Vector2Reflection.Descriptor and SkillResultInfoReflection.Descriptor here runs those
      // classes' static constructors first, so the dependencies are built before this file. The
      // outer GeneratedClrTypeInfo has a null enum list and one message entry, ShotResult. Each
      // name array must line up with the fields of its message in declaration order, and the
      // nested entries must follow the nested message order in the descriptor. The trailing null
      // marks a nested descriptor with no CLR class of its own.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Dratavex.Network.Protocol.Vector2Reflection.Descriptor, global::Dratavex.Network.Protocol.SkillResultInfoReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult), global::Dratavex.Network.Protocol.ShotResult.Parser, new[]{ "Pid", "MonsterSerial", "Positions", "FreezeInfos", "MoveExtendInfos", "HitInfos", "ComboActionActivates", "ComboActionExtends", "ComboActionDamages", "MonsterSyncInfos", "ActiveSkillInfos", "TeamWhiteRageMode", "TeamBlackRageMode", "TeamWhiteFaintTurn", "TeamBlackFaintTurn", "ActiveTrapSkillInfos", "TeamBlackTrapFailed", "TeamWhiteTrapFailed", "SlingActionExtends", "SlingActionDamages", "SlingActionActivates", "SkillResults", "Summons", "DestroySummons", "SummonerActionResults", "IntervalActions", "Situations" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.PositionInfo), global::Dratavex.Network.Protocol.ShotResult.Types.PositionInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Position", "Direction", "Speed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo), global::Dratavex.Network.Protocol.ShotResult.Types.MoveFreezeInfo.Parser, new[]{ "OwnerSerial", "StartFrame", "EndFrame", "Speed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo), global::Dratavex.Network.Protocol.ShotResult.Types.MoveExtendInfo.Parser, new[]{ "OwnerSerial", "FrameCount", "Damping" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo), global::Dratavex.Network.Protocol.ShotResult.Types.NormalHitDamageInfo.Parser, new[]{ "FrameCount", "TargetSerial", "Damage", "BackAttack", "HitPoint" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo), global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionActivateInfo.Parser, new[]{ "FrameCount", "TargetSerial" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionActivateInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionActivateInfo.Parser, new[]{ "FrameCount", "TargetSerial" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionExtendInfo), global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionExtendInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Index", "TargetSerial", "Position" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionDamageInfo), global::Dratavex.Network.Protocol.ShotResult.Types.ComboActionDamageInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Index", "TargetSerial", "Damage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionExtendInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionExtendInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Index", "TargetSerial", "Position" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionDamageInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SlingActionDamageInfo.Parser, new[]{ "FrameCount", "OwnerSerial", "Index", "TargetSerial", "Damage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.MonsterSyncInfo), global::Dratavex.Network.Protocol.ShotResult.Types.MonsterSyncInfo.Parser, new[]{ "Serial", "Level", "Hp", "Shield", "Position", "Direction" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo), global::Dratavex.Network.Protocol.ShotResult.Types.ActiveSkillInfo.Parser, new[]{ "Serial", "Id", "Level" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SummonInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SummonInfo.Parser, new[]{ "OwnerSerial", "Serial", "Id", "Hp", "Position", "Direction" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo.Parser, new[]{ "TargetSerial", "Damage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotResult.Types.SituationInfo), global::Dratavex.Network.Protocol.ShotResult.Types.SituationInfo.Parser, new[]{ "Type", "Frame" }, null, null, null),
            null })
          }));
    }
    #endregion
  }

}

#endregion Designer generated code
