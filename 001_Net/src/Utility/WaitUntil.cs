/*
 * Custom yield that holds a coroutine until the predicate, which Unity asks each frame, returns
 * true.
 */
using System;
using UnityEngine;

namespace Utility
{
    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !_predicate(); }
        }
    }
}
