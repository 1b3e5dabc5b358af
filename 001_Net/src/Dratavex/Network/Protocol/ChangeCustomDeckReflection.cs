/*
 * Builds the protobuf file descriptor for the ChangeCustomDeck message once, in the static
 * constructor, and exposes it through Descriptor. The descriptor ties the ChangeCustomDeck CLR
 * type and its Parser to the properties MonsterIds and SkillIds.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ChangeCustomDeck.proto</summary>
  public static class ChangeCustomDeckReflection {
    #region Descriptor
    /// <summary>File descriptor for ChangeCustomDeck.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs before the first read of Descriptor, so callers see the built descriptor; if decoding
    /// or building throws, the type becomes unusable through TypeInitializationException.
    /// </summary>
    static ChangeCustomDeckReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZDaGFuZ2VDdXN0b21EZWNrLnByb3RvIjgKEENoYW5nZUN1c3RvbURlY2sS",
            "EgoKbW9uc3RlcklkcxgBIAMoBRIQCghza2lsbElkcxgCIAMoBUIbqgIYQ2Fz",
            "cGlhbi5OZXR3b3JrLlByb3RvY29sYgZwcm90bzM="));
      // The empty dependency array means this descriptor imports no other descriptor.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ChangeCustomDeck), global::Dratavex.Network.Protocol.ChangeCustomDeck.Parser, new[]{ "MonsterIds", "SkillIds" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
