namespace Net.Buffers
{
    /// <summary>
    /// Hands out a new ArrayByteBuffer on every call; nothing is pooled.
    /// </summary>
    public class ArrayByteBufferAllocator : IByteBufferAllocator
    {
        private const int DefaultInitialCapacity = 256;

        public IByteBuffer Buffer()
        {
            return Buffer(DefaultInitialCapacity);
        }

        public IByteBuffer Buffer(int initialCapacity)
        {
            return Buffer(initialCapacity, int.MaxValue);
        }

        public IByteBuffer Buffer(int initialCapacity, int maxCapacity)
        {
            return new ArrayByteBuffer(initialCapacity, maxCapacity);
        }
    }
}
