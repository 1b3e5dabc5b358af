using System;

namespace Net.Concurrency
{
  /// <summary>
  /// State Task Node for Task Queue.
  /// 함수형 태스크.
  /// </summary>
  public class StateActionTaskQueueNode : IRunnable
  {
    private readonly Action<object> _action;
    private readonly object _state;

    public StateActionTaskQueueNode(Action<object> action, object state)
    {
      _action = action;
      _state = state;
    }

    /// <summary>
    /// Passes the stored state to the action; a null action throws here, not at construction.
    /// </summary>
    public void Run()
    {
      _action(_state);
    }
  }
}
