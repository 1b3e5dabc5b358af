/*
 * Logical (zero-filling) right shifts for signed integers, done by shifting the unsigned
 * reinterpretation. For example, -8 shifted by 1 gives 2147483644.
 */
namespace Net.Utility
{
    public static class BitOps
    {
        public static int RightUShift(this int value, int bits)
        {
            return (int) ((uint) value >> bits);
        }

        public static long RightUShift(this long value, int bits)
        {
            return (long) ((ulong) value >> bits);
        }
    }
}
