/*
 * Keeps reads and writes in one growable array: writes go in at the writer index, reads come from
 * the reader index, and the bytes between the two are the readable ones.
 */
using System;

namespace Net.Buffers
{
    /// <summary>
    /// A buffer over one array, which grows on write up to the maximum capacity.
    /// </summary>
    public class ArrayByteBuffer : IByteBuffer
    {
        private readonly int _maxCapacity;

        private byte[] _array;

        private int _readerIndex;

        private int _writerIndex;

        public ArrayByteBuffer(int initialCapacity, int maxCapacity)
        {
            _array = new byte[initialCapacity];
            _maxCapacity = maxCapacity;
        }

        public int ReaderIndex => _readerIndex;

        public int ReadableBytes => _writerIndex - _readerIndex;

        public int IoBufferCount => 1;

        public int GetInt(int index)
        {
            // Big-endian: the bytes 00 00 01 02 give 258. The reader index does not move.
            return (_array[index] << 24) | (_array[index + 1] << 16) | (_array[index + 2] << 8) | _array[index + 3];
        }

        public int ReadInt()
        {
            var value = GetInt(_readerIndex);
            _readerIndex += 4;
            return value;
        }

        public void SkipBytes(int length)
        {
            _readerIndex += length;
        }

        public void DiscardReadBytes()
        {
            // With reader 10 and writer 30, the 20 unread bytes move to 0 and the indexes become 0
            // and 20.
            System.Buffer.BlockCopy(_array, _readerIndex, _array, 0, ReadableBytes);
            _writerIndex -= _readerIndex;
            _readerIndex = 0;
        }

        public void WriteInt(int value)
        {
            EnsureWritable(4);
            _array[_writerIndex] = (byte) (value >> 24);
            _array[_writerIndex + 1] = (byte) (value >> 16);
            _array[_writerIndex + 2] = (byte) (value >> 8);
            _array[_writerIndex + 3] = (byte) value;
            _writerIndex += 4;
        }

        public void WriteBytes(byte[] src, int srcIndex, int length)
        {
            EnsureWritable(length);
            System.Buffer.BlockCopy(src, srcIndex, _array, _writerIndex, length);
            _writerIndex += length;
        }

        public ArraySegment<byte> GetIoBuffer(int index, int length)
        {
            // The segment views the buffer's current array; a later growth replaces that array and
            // leaves the segment on the old one.
            return new ArraySegment<byte>(_array, index, length);
        }

        /// <summary>
        /// Doubles the array, or grows it to just what is needed if that is more, never past the
        /// maximum capacity.
        /// </summary>
        private void EnsureWritable(int length)
        {
            var required = _writerIndex + length;
            if (required <= _array.Length)
            {
                return;
            }

            if (required > _maxCapacity)
            {
                throw new IndexOutOfRangeException($"Buffer needs {required} bytes, max capacity is {_maxCapacity}");
            }

            // With 250 bytes written in a 256-byte array and 8 more needed, required is 258, so
            // the array grows to 512, capped at the maximum capacity.
            Array.Resize(ref _array, Math.Min(Math.Max(_array.Length * 2, required), _maxCapacity));
        }
    }
}
