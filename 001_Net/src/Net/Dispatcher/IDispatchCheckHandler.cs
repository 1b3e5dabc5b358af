/*
 * Holds a protobuf message parser and a hash code, and decides whether a given message can be
 * dispatched.
 */
using Google.Protobuf;

namespace Net.Dispatcher {
  internal interface IDispatchCheckHandler {
    MessageParser Parser { get; set; }
    int HashCode { get; set; }
    bool CanDispatch(IMessage message);
  }
}
