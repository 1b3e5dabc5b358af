/*
 * Builds the Protobuf file descriptor for MatchResult.proto once, in a static constructor, and
 * exposes it through a read-only property that links the MatchResult type and its parser to
 * properties named Status, ErrorCode and ErrorText.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from MatchResult.proto</summary>
  public static class MatchResultReflection {

    #region Descriptor
    /// <summary>File descriptor for MatchResult.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;
    /// <summary>
    /// The static constructor runs before the first access to Descriptor, so the getter never sees
    /// the field unset.
    /// </summary>
    static MatchResultReflection() {
      // The joined text is a Base64 serialized descriptor, and FromBase64String throws
      // FormatException if it is malformed.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChFNYXRjaFJlc3VsdC5wcm90byJDCgtNYXRjaFJlc3VsdBIOCgZzdGF0dXMY",
            "ASABKAUSEQoJZXJyb3JDb2RlGAIgASgFEhEKCWVycm9yVGV4dBgDIAEoCUIb",
            "qgIYQ2FzcGlhbi5OZXR3b3JrLlByb3RvY29sYgZwcm90bzM="));
      // The empty array means no imported descriptors, and the property names are matched by
      // position to the message's fields.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.MatchResult), global::Dratavex.Network.Protocol.MatchResult.Parser, new[]{ "Status", "ErrorCode", "ErrorText" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
