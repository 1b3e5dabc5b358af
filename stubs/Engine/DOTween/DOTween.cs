// Stands in for DOTween: a CanvasGroup fade that runs over the frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        InCubic
    }

    public abstract class Tween
    {
        private static readonly List<Tween> Running = new List<Tween>();

        private float _elapsed;
        private readonly float _duration;
        internal Ease? _ease;

        protected Tween(float duration)
        {
            _duration = duration;
            Running.Add(this);
        }

        /// <summary>Sets the value for the eased fraction of the way, 0 to 1; false when the target is gone.</summary>
        internal abstract bool Apply(float fraction);

        internal void Stop(bool complete)
        {
            if (Running.Remove(this) && complete)
            {
                Apply(1f);
            }
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (var t in Running.ToArray())
            {
                t._elapsed += deltaTime;
                float s = t._duration > 0f ? Mathf.Min(1f, t._elapsed / t._duration) : 1f;
                // Without SetEase the value moves linearly here, whereas DOTween's default ease is
                // OutQuad.
                if (!t.Apply(t._ease == Ease.InCubic ? s * s * s : s) || s >= 1f)
                {
                    Running.Remove(t);
                }
            }
        }
    }

    public abstract class Tweener : Tween
    {
        protected Tweener(float duration)
            : base(duration)
        {
        }
    }

    internal sealed class FadeTweener : Tweener
    {
        private readonly CanvasGroup _target;
        private readonly float _from;
        private readonly float _to;

        internal FadeTweener(CanvasGroup target, float to, float duration)
            : base(duration)
        {
            _target = target;
            // The start alpha is read when the tween is made, whereas DOTween reads it when the
            // tween starts on its first update, so an alpha set in between is ignored here.
            _from = target.alpha;
            _to = to;
        }

        internal override bool Apply(float fraction)
        {
            if (_target == null)
            {
                return false;
            }
            _target.alpha = _from + (_to - _from) * fraction;
            return true;
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new FadeTweener(target, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t._ease = ease;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            t.Stop(complete);
        }
    }
}
