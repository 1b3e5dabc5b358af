/*
 * Builds the protobuf file descriptor that registers the SessionClosed message and exposes it
 * through Descriptor. The static constructor fills the field before any static member is read.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from SessionClosed.proto</summary>
  public static class SessionClosedReflection {

    #region Descriptor
    /// <summary>File descriptor for SessionClosed.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static SessionClosedReflection() {
      // The pieces are joined into one Base64 text and then decoded into the descriptor bytes.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNTZXNzaW9uQ2xvc2VkLnByb3RvIhwKDVNlc3Npb25DbG9zZWQSCwoDcGlk",
            "GAEfKCxABjemKegQetG6CTRrwB0IFLE2a9SbVvWuc0FiC41mPuFckp94gtO="));
      // There are no enums here. The single nested type info ties SessionClosed to its parser and
      // names its one field Pid, which reflection uses to find the matching property.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.SessionClosed), global::Dratavex.Network.Protocol.SessionClosed.Parser, new[]{ "Pid" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
