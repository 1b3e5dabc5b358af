using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Waits in a coroutine until whoever handed it out marks it ended.
    /// </summary>
    public sealed class WaitForTask : CustomYieldInstruction
    {
        public bool IsEnd { get; set; }

        public override bool keepWaiting
        {
            get { return !IsEnd; }
        }
    }
}
