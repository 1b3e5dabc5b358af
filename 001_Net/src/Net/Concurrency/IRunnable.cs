/*
 * A unit of work exposed through a single parameterless Run method.
 */
namespace Net.Concurrency {
  public interface IRunnable {
    void Run();
  }
}
