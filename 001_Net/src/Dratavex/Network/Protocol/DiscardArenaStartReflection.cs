/*
 * Holds the schema descriptor for the DiscardArenaStart message, built once in a static
 * constructor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

/// <summary>Holds the descriptor of the DiscardArenaStart schema.</summary>
public static class DiscardArenaStartReflection {
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Decodes the base64 schema bytes and builds the descriptor with no dependency files. It binds
  /// the single message to the DiscardArenaStart class and its parser, under the property name
  /// RoomId.
  /// </summary>
  static DiscardArenaStartReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChdEaXNjYXJkQXJlbmFTdGFydC5wcm90byIjChFEaXNjYXJkQXJlbmFTdGFy",
          "dBIOCgZyb29tSWQYASABKAVCHKoCGURyYXRhdmV4Lk5ldHdvcmsuUHJvdG9j",
          "b2xiBnByb3RvMw=="));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.DiscardArenaStart), global::Dratavex.Network.Protocol.DiscardArenaStart.Parser, new[]{ "RoomId" }, null, null, null)
        }));
  }

  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
}

}

#endregion Designer generated code
