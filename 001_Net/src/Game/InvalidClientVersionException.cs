/*
 * Exception subclass whose only constructor passes a message to the base.
 */
using System;

namespace Game
{
    public class InvalidClientVersionException : Exception
    {
        public InvalidClientVersionException(string message) : base(message)
        {
        }
    }
}
