using System.Collections;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Scales an actor's model along a curve.
    /// </summary>
    public class ScaleController
    {
        public enum ScaleType
        {
            Skill
        }

        private readonly Actor _actor;
        private Coroutine _coroutine;

        public ScaleController(Actor actor)
        {
            _actor = actor;
        }

        /// <summary>
        /// Goes from 1 to the scale as the curve goes from 0 to 1 over one second, or back from the
        /// scale to 1 when reversed; a new change replaces one still running.
        /// </summary>
        public void Change(AnimationCurve curve, float scale, bool isReverse, ScaleType type)
        {
            _actor.StopCoroutine(_coroutine);
            _coroutine = _actor.StartCoroutine(ChangeRoutine(curve, scale, isReverse));
        }

        private IEnumerator ChangeRoutine(AnimationCurve curve, float scale, bool isReverse)
        {
            for (var time = 0f; ; time += Time.deltaTime)
            {
                var rate = curve.Evaluate(isReverse ? 1f - Mathf.Min(time, 1f) : Mathf.Min(time, 1f));
                _actor.transform.localScale = Vector3.one * (1f + (scale - 1f) * rate);
                if (time >= 1f)
                {
                    yield break;
                }
                yield return null;
            }
        }
    }
}
