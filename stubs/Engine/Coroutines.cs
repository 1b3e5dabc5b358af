// Stands in for the Unity engine's Coroutine, yield instructions and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Resumed by Runtime once per frame, after Update; WaitForSeconds counts Time.time.</summary>
    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> Running = new List<Coroutine>();

        internal readonly MonoBehaviour _owner;
        private readonly IEnumerator _routine;
        private Func<bool> _ready;
        private int _frame;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        /// <summary>
        /// Runs to the next yield and decides when to go on: null and unknown values wait a frame,
        /// a nested IEnumerator runs as a coroutine of the same owner and is waited for.
        /// </summary>
        internal void Advance()
        {
            _frame = Runtime.FrameCount;
            try
            {
                if (!_routine.MoveNext())
                {
                    _done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                _done = true;
                return;
            }
            switch (_routine.Current)
            {
                case WaitForSeconds wait:
                    double until = Runtime.Now + wait._seconds;
                    _ready = () => Runtime.Now >= until;
                    break;
                case Coroutine other:
                    _ready = () => other._done;
                    break;
                case AsyncOperation operation:
                    _ready = () => operation._isDone;
                    break;
                case IEnumerator nested:
                    var child = _owner.StartCoroutine(nested);
                    _ready = () => child == null || child._done;
                    break;
                default:
                    _ready = () => true;
                    break;
            }
        }

        internal static void ResumeAll()
        {
            foreach (var c in Running.ToArray())
            {
                if (!c._done && c._frame != Runtime.FrameCount && c._ready())
                {
                    c.Advance();
                }
            }
            Running.RemoveAll(c => c._done);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return keepWaiting;
        }

        void IEnumerator.Reset()
        {
        }
    }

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

    /// <summary>A scene load or unload; progress stops at 0.9 while activation is held.</summary>
    public class AsyncOperation
    {
        internal bool _isDone;

        public bool allowSceneActivation { get; set; } = true;

        public float progress { get; internal set; }
    }
}
