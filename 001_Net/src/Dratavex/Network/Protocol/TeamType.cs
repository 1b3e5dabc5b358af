/*
 * Protobuf-generated team enum where White is 1, while Unknown and Attack are non-preferred
 * aliases of 0, so TeamType.Attack == TeamType.Black holds.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

  public enum TeamType {
    [pbr::OriginalName("Black")] Black = 0,
    [pbr::OriginalName("White")] White = 1,
    [pbr::OriginalName("Unknown", PreferredAlias = false)] Unknown = 0,
    [pbr::OriginalName("Attack", PreferredAlias = false)] Attack = 0,
  }
}

#endregion Designer generated code
