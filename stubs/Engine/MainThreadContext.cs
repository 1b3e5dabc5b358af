// Stands in for the Unity engine's UnitySynchronizationContext: an await on the main thread resumes there, in the player loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    internal sealed class MainThreadContext : SynchronizationContext
    {
        internal static readonly MainThreadContext Instance = new MainThreadContext();

        private readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> _posted = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            _posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>Runs what was posted, logging exceptions as Unity does.</summary>
        internal void Run()
        {
            while (_posted.TryDequeue(out var work))
            {
                try
                {
                    work.Key(work.Value);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
