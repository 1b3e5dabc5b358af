/*
 * Thrown when a message hash code is bound to a second handler or checker.
 */
using System;

namespace Net.Dispatcher
{
  public class AlreadyMessageBindingException : Exception
  {
    public AlreadyMessageBindingException(int handlerHashCode)
    {
    }
  }
}
