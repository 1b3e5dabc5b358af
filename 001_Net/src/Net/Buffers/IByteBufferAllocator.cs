/*
 * Creates byte buffers, optionally with an initial capacity and a maximum capacity.
 */
using System;

namespace Net.Buffers
{
    public interface IByteBufferAllocator 
    {
        IByteBuffer Buffer();

        IByteBuffer Buffer(Int32 initialCapacity);

        IByteBuffer Buffer(Int32 initialCapacity, Int32 maxCapacity);
    }
}
