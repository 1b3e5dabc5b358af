/*
 * Sends protobuf messages, with an option not to flush at once, and manages the connection through
 * asynchronous connect and cleanup.
 */
using Google.Protobuf;
using System.Threading.Tasks;

namespace Net {
  public enum ConnectResult {
    /// <summary>
    /// Undefined is zero, so a default-initialized result is neither Success nor Fail.
    /// </summary>
    Undefined,
    Success,
    Fail,
  }

  public interface INetSender {
    void Send(IMessage message, bool isFlush = true);
    Task<ConnectResult> Connect(string host, int port);
    Task Cleanup();
    bool IsConnected { get; }
  }
}
