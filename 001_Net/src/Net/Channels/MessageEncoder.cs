using Google.Protobuf;
using Net.Buffers;
using Net.Utility;

namespace Net.Channels
{
    /// <summary>
    /// Writes a message as [int32 big-endian length][int32 big-endian hash][protobuf body]. The
    /// length counts the hash and the body; the hash is StringUtil.GetHashCode of the descriptor's
    /// full name, the key MessageDispatcher binds handlers by.
    /// </summary>
    public class MessageEncoder
    {
        public void Encode(IMessage message, IByteBuffer output)
        {
            var body = message.ToByteArray();
            output.WriteInt(4 + body.Length);
            output.WriteInt(StringUtil.GetHashCode(message.Descriptor.FullName));
            output.WriteBytes(body, 0, body.Length);
        }
    }
}
