/*
 * Builds the protobuf file descriptor for the ChangeHp message and exposes it through Descriptor.
 * ChangeHp carries Team, Reason and DeltaHps, and registers a nested SerialDeltaHpPair type with
 * Serial and DeltaHp. Building it reads TeamTypeReflection.Descriptor, so that class is
 * initialized first.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
namespace Dratavex.Network.Protocol {

  /// <summary>Holder for reflection information generated from ChangeHp.proto</summary>
  public static class ChangeHpReflection {
    #region Descriptor
    /// <summary>File descriptor for ChangeHp.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first read of Descriptor; any failure here surfaces as
    /// TypeInitializationException on later access.
    /// </summary>
    static ChangeHpReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5DaGFuZ2VIcC5wcm90bxoOVGVhbVR5cGUucHJvdG8imAEKCENoYW5nZUhw",
            "EhcKBHRlYW0YASABKA4yCS5UZWFtVHlwZRIOCgZyZWFzb24YAiABKAUSLQoI",
            "ZGVsdGFIcHMYAyADKAsyGy5DaGFuZ2VIcC5TZXJpYWxEZWx0YUhwUGFpcho0",
            "ChFTZXJpYWxEZWx0YUhwUGFpchIOCgZzZXJpYWwYASABKAUSDwoHZGVsdGFI",
            "cBgCIAEoBUIbqgIYQ2FzcGlhbi5OZXR3b3JrLlByb3RvY29sYgZwcm90bzM="));
      // TeamTypeReflection.Descriptor is passed as a dependency so the Team field can resolve its
      // type. SerialDeltaHpPair sits in the nested-type slot of ChangeHp's entry rather than in
      // the top-level list, matching its place under ChangeHp.Types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { TeamTypeReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ChangeHp), global::Dratavex.Network.Protocol.ChangeHp.Parser, new[]{ "Team", "Reason", "DeltaHps" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.ChangeHp.Types.SerialDeltaHpPair), global::Dratavex.Network.Protocol.ChangeHp.Types.SerialDeltaHpPair.Parser, new[]{ "Serial", "DeltaHp" }, null, null, null)})
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
