using Net.Buffers;

namespace Net.Channels
{
    /// <summary>
    /// Splits the received bytes into frames of [int32 big-endian length][length bytes] and passes
    /// each frame's content, [int32 hash][protobuf body], on as a buffer of its own. Bytes of an
    /// unfinished frame wait for the next read.
    /// </summary>
    public class FrameDecoder : AbstractChannelHandler
    {
        private const int LengthFieldSize = 4;

        private readonly IByteBufferAllocator _allocator = new ArrayByteBufferAllocator();

        private readonly IByteBuffer _cumulation;

        public FrameDecoder()
        {
            _cumulation = _allocator.Buffer();
        }

        public override void ChannelRead(Channel channel, object msg)
        {
            var input = (IByteBuffer) msg;
            var received = input.GetIoBuffer(input.ReaderIndex, input.ReadableBytes);
            _cumulation.WriteBytes(received.Array, received.Offset, received.Count);

            while (_cumulation.ReadableBytes >= LengthFieldSize)
            {
                var length = _cumulation.GetInt(_cumulation.ReaderIndex);
                if (_cumulation.ReadableBytes < LengthFieldSize + length)
                {
                    break;
                }

                var content = _cumulation.GetIoBuffer(_cumulation.ReaderIndex + LengthFieldSize, length);
                var frame = _allocator.Buffer(length);
                frame.WriteBytes(content.Array, content.Offset, content.Count);
                _cumulation.SkipBytes(LengthFieldSize + length);

                base.ChannelRead(channel, frame);
            }

            _cumulation.DiscardReadBytes();
        }
    }
}
