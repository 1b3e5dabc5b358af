/*
 * Exposes the inherited ConcurrentQueue through the IQueue interface, whose explicit members
 * simply forward to the base queue.
 */
using System.Collections.Concurrent;

namespace Net.Common
{
  public sealed class CompatibleConcurrentQueue<T> : ConcurrentQueue<T>, IQueue<T>
  {
    public bool TryEnqueue(T element)
    {
      Enqueue(element);
      // The unbounded queue cannot refuse an item, so this always reports success.
      return true;
    }

    void IQueue<T>.Clear()
    {
      T item;
      // Clearing drains the queue one item at a time, discarding each item.
      while (TryDequeue(out item))
      {
        // NOOP
      }
    }

    bool IQueue<T>.TryDequeue(out T item)
    {
      return TryDequeue(out item);
    }

    bool IQueue<T>.TryPeek(out T item)
    {
      return TryPeek(out item);
    }

    int IQueue<T>.Count
    {
      get { return Count; }
    }

    bool IQueue<T>.IsEmpty
    {
      get { return IsEmpty; }
    }
  }
}
