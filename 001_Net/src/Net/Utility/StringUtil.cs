namespace Net.Utility
{
    public static class StringUtil
    {
        /// <summary>
        /// Java's String.hashCode (h = 31 * h + c over the UTF-16 chars), so the value is the same
        /// in every process, unlike string.GetHashCode.
        /// </summary>
        public static int GetHashCode(string value)
        {
            var hash = 0;
            foreach (var c in value)
            {
                hash = unchecked(31 * hash + c);
            }

            return hash;
        }
    }
}
