/*
 * Wraps a two-argument callback with a context and a state so it can run later as an IRunnable
 * task.
 */
using System;

namespace Net.Concurrency
{
  /// <summary>
  /// State Task Node for Task Queue.
  /// 함수형 태스크.
  /// </summary>
  public sealed class StateActionWithContextTaskQueueNode : IRunnable
  {
    private readonly Action<object, object> _action;
    private readonly object _state;
    private readonly object _context;

    /// <summary>
    /// The constructor takes context before state, matching the order in which Run passes them to
    /// the callback.
    /// </summary>
    public StateActionWithContextTaskQueueNode(Action<object, object> action, object context, object state)
    {
      _action = action;
      _context = context;
      _state = state;
    }

    public void Run()
    {
      _action(_context, _state);
    }
  }
}
