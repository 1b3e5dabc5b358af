/*
 * Reduces an int to its low 24 bits, either sign-extended or unsigned.
 */
namespace Net.Utility
{
    public static class MediumUtil
    {
        private const uint MediumBitMask = 0xFF000000;

        public static int ToMediumInt(this int value)
        {
            // Bit 23 is the 24-bit sign bit. 0x00800000 becomes -8388608 and 0x00FFFFFF becomes
            // -1, while 0x01234567 keeps only 0x00234567.
            if ((value & 0x00800000) > 0)
            {
                value |= unchecked((int) MediumBitMask);
            }
            else
            {
                value &= 0x00FFFFFF; //0x00FFFFFF
            }

            return value;
        }

        public static int ToUnsignedMediumInt(this int value)
        {
            // For example, -1 gives 16777215.
            return value & 0x00ffffff;
        }
    }
}
