using System.Collections;
using System.Threading.Tasks;

namespace Utility
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets a coroutine wait for the task; a failed task throws in the coroutine.
        /// </summary>
        public static IEnumerator AsIEnumerator(this Task task)
        {
            while (!task.IsCompleted)
            {
                yield return null;
            }
            if (task.IsFaulted)
            {
                throw task.Exception;
            }
        }
    }
}
