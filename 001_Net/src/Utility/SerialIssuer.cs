namespace Utility
{
    /// <summary>
    /// Numbers from 1 upward; 0 stays free to mean "none".
    /// </summary>
    public class SerialIssuer
    {
        private int _last;

        public int Issue()
        {
            return ++_last;
        }
    }
}
