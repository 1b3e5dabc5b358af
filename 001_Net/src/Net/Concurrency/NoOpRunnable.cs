/*
 * An IRunnable whose Run does nothing, usable wherever a task is required.
 */
namespace Net.Concurrency
{
  internal sealed class NoOpRunnable : IRunnable
  {
    public void Run()
    {
      // NOOP
    }
  }
}
