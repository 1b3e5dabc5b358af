/*
 * Builds the protobuf file descriptor for the active instance skill messages once, when the class
 * is first used, and exposes it through Descriptor. The static constructor decodes the embedded
 * serialized descriptor and links it to the SkillResultInfo descriptor it imports. It then
 * registers ActiveInstanceSkill and ActiveInstanceSkillResult with their parsers and property
 * names, so both can be parsed and reflected on.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ActiveInstantSkill.proto</summary>
  public static class ActiveInstantSkillReflection {

    #region Descriptor
    /// <summary>File descriptor for ActiveInstantSkill.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static ActiveInstantSkillReflection() {
      // The serialized bytes are stored as base64 text split into pieces, which are joined before
      // decoding.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChhBY3RpdmVJbnN0YW50U2tpbGwucHJvdG8aFVNraWxsUmVzdWx0SW5mby5w",
            "cm90byJdChNBY3RpdmVJbnN0YW5jZVNraWxsEgsKA3BpZBgBIAEoAxITCgtv",
            "d25lclNlcmlhbBgCIAEoBRIPCgdza2lsbElkGAMgASgFEhMKC2VuZW15U2Vy",
            "aWFsGAQgASgFIo8BChlBY3RpdmVJbnN0YW5jZVNraWxsUmVzdWx0EhMKC293",
            "bmVyU2VyaWFsGAEgASgFEg8KB3NraWxsSWQYAiABKAUSFAoMdGFyZ2V0U2Vy",
            "aWFsGAMgASgFEhMKC3NraWxsU2VyaWFsGAQgASgFEiEKB1Jlc3VsdHMYBSAD",
            "KAsyEC5Ta2lsbFJlc3VsdEluZm9CG6oCGENhc3BpYW4uTmV0d29yay5Qcm90",
            "b2NvbGIGcHJvdG8z"));
      // Reading SkillResultInfoReflection.Descriptor here runs that class's static constructor
      // first, so the imported descriptor exists before this one is built. Each property name
      // array must follow the field order of its message.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Dratavex.Network.Protocol.SkillResultInfoReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ActiveInstanceSkill), global::Dratavex.Network.Protocol.ActiveInstanceSkill.Parser, new[]{ "Pid", "OwnerSerial", "SkillId", "EnemySerial" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ActiveInstanceSkillResult), global::Dratavex.Network.Protocol.ActiveInstanceSkillResult.Parser, new[]{ "OwnerSerial", "SkillId", "TargetSerial", "SkillSerial", "Results" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
