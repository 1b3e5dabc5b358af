/*
 * A delegate taking one object argument, the same shape as a parameterized thread entry point.
 */
namespace Net.Concurrency {
  public delegate void XParameterizedThreadStart(object obj);
}
