/*
 * Builds the protobuf file descriptor that registers the protocol's TeamType enum and exposes it
 * through Descriptor. The static constructor fills the field before first use.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from TeamType.proto</summary>
  public static class TeamTypeReflection {

    #region Descriptor
    /// <summary>File descriptor for TeamType.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static TeamTypeReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5UZWFtVHlwZS5wcm90byogCghUZWFtVHlwZRIJCgVCbGFjaxAAEgkKBVdo",
            "aXRjUJKOWDkQBFKvUWCcefG1Sx9jbQbwbrfsQHXsnX8hm4rfYqJvm5EfLr=="));
      // TeamType is the file's only enum and there are no messages. This is the TeamType that
      // MyInfo.Team holds, distinct from Common.Types.TeamType.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Dratavex.Network.Protocol.TeamType), }, null, null));
    }
    #endregion

  }
}

#endregion Designer generated code
