/*
 * Defines the DefaultResponse message, holding a single int ErrorCode, and the static holder of
 * its schema, and converts the message to and from protobuf binary form. The reflection class
 * builds the descriptor once in its static constructor and binds it to DefaultResponse and its
 * parser. Writing, sizing, hashing and merging all treat an ErrorCode of zero as unset, so a zero
 * code is never written and a merged-in zero leaves an existing code unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Dratavex.Network.Protocol {

/// <summary>Holds the descriptor of the DefaultResponse schema.</summary>
public static class DefaultResponseReflection {
  /// <summary>
  /// Assigned in the static constructor before any read of Descriptor.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  static DefaultResponseReflection() {
    // Decodes the base64 schema, builds it with no dependency files, and maps its one message to
    // DefaultResponse with property ErrorCode.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChVEZWZhdWx0UmVzcG9uc2UucHJvdG8iJAoPRGVmYXVsdFJlc3BvbnNlEhEK",
          "CWVpjb7aL95lOLmYBEBcNZHfzqTBRLTqfNP0DXueTjZ2n26fly6Nby67u6Yq",
          "bGIGcHJvdG8z"));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Dratavex.Network.Protocol.DefaultResponse), global::Dratavex.Network.Protocol.DefaultResponse.Parser, new[]{ "ErrorCode" }, null, null, null)
        }));
  }

  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
}

#region Messages
public sealed class DefaultResponse : pb::IMessage<DefaultResponse> {
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public DefaultResponse() {
  }

  /// <summary>
  /// Copy constructor behind Clone.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public DefaultResponse(DefaultResponse other) : this() {
    errorCode_ = other.errorCode_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<DefaultResponse> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Dratavex.Network.Protocol.DefaultResponseReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public DefaultResponse Clone() {
    return new DefaultResponse(this);
  }

  /// <summary>Field number for the "errorCode" field.</summary>
  public const int ErrorCodeFieldNumber = 1;
  private int errorCode_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int ErrorCode {
    get { return errorCode_; }
    set {
      errorCode_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as DefaultResponse);
  }

  /// <summary>
  /// Equal when ErrorCode and the unknown fields match.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(DefaultResponse other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ErrorCode != other.ErrorCode) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// A default message hashes to 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (ErrorCode != 0) hash ^= ErrorCode.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// ErrorCode goes under tag 8, (1 &lt;&lt; 3) | 0. ErrorCode = 0 writes nothing, and 200 writes 1
  /// + 2 = 3 bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ErrorCode != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(ErrorCode);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must match WriteTo; a negative ErrorCode costs 11 bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (ErrorCode != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ErrorCode);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// A zero ErrorCode in other leaves the current one in place.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(DefaultResponse other) {
    if (other == null) {
      return;
    }
    if (other.ErrorCode != 0) {
      ErrorCode = other.ErrorCode;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads until ReadTag returns 0, keeping the last ErrorCode seen.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Other tags are stored and written back.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          ErrorCode = input.ReadInt32();
          break;
        }
      }
    }
  }

  private void ForceAot() {
    new global::Google.Protobuf.Reflection.ReflectionUtil.ReflectionHelper<DefaultResponse, int>();
  }

  private static readonly pb::MessageParser<DefaultResponse> _parser = new pb::MessageParser<DefaultResponse>(() => new DefaultResponse());

}

#endregion

}

#endregion Designer generated code
