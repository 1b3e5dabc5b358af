/*
 * Names the two byte orders, little-endian and big-endian, for buffer data.
 */
namespace Net.Buffers
{
    public enum ByteOrder {
        LittleEndian,
        BigEndian
    }
}
