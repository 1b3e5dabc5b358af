/*
 * Builds the protobuf file descriptor for ArenaStart, whose properties are Pid, CurrentTurnTeam
 * and TurnSerials. The descriptor is built once from embedded bytes, on the first read of
 * Descriptor, and depends on the TeamType descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ArenaStart.proto</summary>
  public static class ArenaStartReflection {

    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static ArenaStartReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChBBcmVuYVN0YXJ0LnByb3RvGg5UZWFtVHlwZS5wcm90byJSCgpBcmVuYVN0",
            "YXJ0EgsKA3BpZBgBIAEoAxIiCg9jdXJyZW50VHVyblRlYW0YAiABKA4yCS5U",
            "ZWFtVHlwZRITCgt0dXJuU2VyaWFscxgDIAMoBUIbqgIYQ2FzcGlhbi5OZXR3",
            "b3JrLlByb3RvY29sYgZwcm90bzM="));
      // Reading TeamTypeReflection.Descriptor first loads the TeamType descriptor this one refers
      // to. ArenaStart and its Parser are then bound to the single message type here.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Dratavex.Network.Protocol.TeamTypeReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ArenaStart), global::Dratavex.Network.Protocol.ArenaStart.Parser, new[]{ "Pid", "CurrentTurnTeam", "TurnSerials" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
