// Stands in for the Unity engine's AnimationCurve and Keyframe.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        internal float time;
        internal float value;
        internal float inTangent;
        internal float outTangent;

        public Keyframe(float time, float value)
            : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    /// <summary>Hermite interpolation between keys; the first or last value outside them.</summary>
    public class AnimationCurve
    {
        private Keyframe[] _keys;

        /// <summary>Keys in time order.</summary>
        public AnimationCurve(params Keyframe[] keys)
        {
            _keys = keys;
        }

        public float Evaluate(float time)
        {
            if (_keys.Length == 0)
            {
                return 0f;
            }
            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            for (int i = 1; i < _keys.Length; i++)
            {
                var k0 = _keys[i - 1];
                var k1 = _keys[i];
                if (time <= k1.time)
                {
                    float dt = k1.time - k0.time;
                    float s = (time - k0.time) / dt;
                    float s2 = s * s;
                    float s3 = s2 * s;
                    // Infinite tangents are used as they stand here, which can give infinity or
                    // NaN, while Unity returns the first key's value for such a stepped segment.
                    return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * k0.outTangent * dt
                        + (3f * s2 - 2f * s3) * k1.value + (s3 - s2) * k1.inTangent * dt;
                }
            }
            return _keys[_keys.Length - 1].value;
        }
    }
}
