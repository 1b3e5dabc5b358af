using System;

namespace Net.Buffers
{
    /// <summary>
    /// Bytes with separate reader and writer indexes; ints are big-endian.
    /// </summary>
    public interface IByteBuffer
    {
        int ReaderIndex { get; }

        int ReadableBytes { get; }

        int IoBufferCount { get; }

        int GetInt(int index);

        int ReadInt();

        void SkipBytes(int length);

        /// <summary>
        /// Moves the unread bytes to the front, so the space of the bytes already read is reused.
        /// </summary>
        void DiscardReadBytes();

        void WriteInt(int value);

        void WriteBytes(byte[] src, int srcIndex, int length);

        ArraySegment<byte> GetIoBuffer(int index, int length);
    }
}
