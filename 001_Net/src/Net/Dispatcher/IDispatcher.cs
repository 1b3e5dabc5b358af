/*
 * Registers handler objects, clears all of them, and polls for incoming messages to dispatch.
 */
namespace Net.Dispatcher {
  public interface IDispatcher {
    void RegisterHandler(object target);
    void ClearAllHandlers();
    void PollMessage();
  }
}
