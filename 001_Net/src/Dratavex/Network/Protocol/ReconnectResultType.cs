/*
 * Protobuf-generated reconnect outcome enum: Success is 0 and NeedAuth is 1, with OriginalName
 * attributes keeping the proto names.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  public enum ReconnectResultType {
    [pbr::OriginalName("Success")] Success = 0,
    [pbr::OriginalName("NeedAuth")] NeedAuth = 1,
  }
}

#endregion Designer generated code
