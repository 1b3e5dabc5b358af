/*
 * Pairs a protobuf parser and a hash code with a method that handles one parsed message.
 */
using Google.Protobuf;

namespace Net.Dispatcher {
  internal interface IMessageHandler {
    MessageParser Parser { get; set; }
    int HashCode { get; set; }
    void Handle(IMessage message);
  }
}
