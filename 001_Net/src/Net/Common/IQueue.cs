/*
 * A queue contract whose add, take and peek calls report success as a bool.
 */
namespace Net.Common
{
    public interface IQueue<T>
    {
        bool TryEnqueue(T element);

        bool TryDequeue(out T item);

        bool TryPeek(out T item);

        int Count { get; }

        bool IsEmpty { get; }

        void Clear();
    }
}
