/*
 * Chains routines into one enumerator that a caller can yield; each routine runs to its end before
 * the next starts.
 */
using System.Collections;
using System.Collections.Generic;

namespace Utility
{
    /// <summary>
    /// Runs routines one after another inside one coroutine.
    /// </summary>
    public static class CoroutineSequence
    {
        public static IEnumerator Sequence(params IEnumerator[] routines)
        {
            return Sequence(new List<IEnumerator>(routines));
        }

        public static IEnumerator Sequence(List<IEnumerator> routines)
        {
            foreach (var routine in routines)
            {
                // Unity runs a yielded IEnumerator as a nested coroutine.
                yield return routine;
            }
        }
    }
}
