/*
 * Builds, once in the static constructor, the protobuf file descriptor that ShotInfo.Descriptor
 * reads its message type from. The descriptor bytes are decoded from an embedded base64 block.
 * They are linked to the Vector2 file descriptor they depend on, and the ShotInfo type is
 * registered with its parser and property names.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ShotInfo.proto</summary>
  public static class ShotInfoReflection {
    #region Descriptor
    /// <summary>File descriptor for ShotInfo.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Not null when read, because the static constructor assigns descriptor before the first
      // access completes.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static ShotInfoReflection() {
      // The pieces are joined by string.Concat before decoding, so only the joined text, not each
      // piece, has to be valid base64.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5TaG90SW5mby5wcm90bxoNVmVjdG9yMi5wcm90byKlAQoIU2hvdEluZm8S",
            "CwoDcGlkGAEgASgDEhUKDW1vbnN0ZXJTZXJpYWwYAiABKAUSGwoJZGlyZWN0",
            "aW9uGAMgASgLMgguVmVjdG9yMhINCgVwb3dlchgEIAEoAhIhCg9hcnJpdmVk",
            "UG9zaXRpb24YBSABKAsyCC5WZWN0b3IyEhQKDHNob3REdXJhdGlvbhgGIAEo",
            "AhIQCghTa2lsbElkcxgHIAMoBUIbqgIYQ2FzcGlhbi5OZXR3b3JrLlByb3Rv",
            "Y29sYgZwcm90bzM="));
      // Vector2Reflection.Descriptor is passed as a dependency, so ShotInfo's two Vector2 fields
      // can resolve to that type. The seven property names follow field numbers 1 to 7 and must
      // match ShotInfo's properties for reflection-based access.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Dratavex.Network.Protocol.Vector2Reflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ShotInfo), global::Dratavex.Network.Protocol.ShotInfo.Parser, new[]{ "Pid", "MonsterSerial", "Direction", "Power", "ArrivedPosition", "ShotDuration", "SkillIds" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
