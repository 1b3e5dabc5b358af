/*
 * Adds shake presets looked up by id and, each late update, sums their offsets onto the active
 * camera. Each shake's clock starts at minus its delay, so nothing moves until the delay has
 * passed; finished shakes are dropped. The offset applied last frame is taken back before the new
 * one goes on, so shakes never shift the camera's resting position.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticInfo;
using Shake;
using UnityEngine;
using Utility;

namespace Cameras
{
    /// <summary>
    /// Shakes the active camera by the shake presets of the design data; shakes that overlap add up.
    /// </summary>
    public class CameraShaker : SingletonMonoBehaviour<CameraShaker>
    {
        /// <summary>
        /// One shake in progress: its preset, its time since the delay ended (negative during the
        /// delay) and its current state.
        /// </summary>
        private class Running
        {
            public ShakeInfo Info;
            public float Time;
            public ShakeState State;
        }

        private readonly List<Running> _shakes = new List<Running>();
        /// <summary>
        /// The offset added last frame, kept so the next frame moves the camera by the difference
        /// only.
        /// </summary>
        private Vector3 _offset;

        public void StartShake(string shakeId)
        {
            var info = StaticInfoManager.Instance.ShakeInfos[shakeId];
            _shakes.Add(new Running { Info = info, Time = -info.Delay });
        }

        /// <summary>
        /// Moves the camera by the sum of the running shakes, each fading in, holding and fading out
        /// over its duration after its delay.
        /// </summary>
        private void LateUpdate()
        {
            var camera = CameraManager.Instance.GetActiveCamera();
            if (camera == null)
            {
                return;
            }
            var offset = Vector3.zero;
            foreach (var shake in _shakes)
            {
                var info = shake.Info;
                shake.Time += Time.deltaTime;
                var amplitude = 1f;
                // During the delay Time is negative, so this branch runs and the clamp holds the
                // amplitude at 0. Example: FadeInTime 0.2 and Time 0.1 give amplitude 0.5.
                if (shake.Time < info.FadeInTime)
                {
                    shake.State = ShakeState.FadingIn;
                    amplitude = Mathf.Clamp(shake.Time / info.FadeInTime, 0f, 1f);
                }
                else if (shake.Time < info.Duration - info.FadeOutTime)
                {
                    shake.State = ShakeState.Sustained;
                }
                else if (shake.Time < info.Duration)
                {
                    shake.State = ShakeState.FadingOut;
                    // Falls linearly from 1 to 0 over the last FadeOutTime seconds of the
                    // duration.
                    amplitude = (info.Duration - shake.Time) / info.FadeOutTime;
                }
                else
                {
                    shake.State = ShakeState.Inactive;
                    continue;
                }
                var phase = shake.Time * info.Speed;
                // X and Z follow a sine and Y a cosine of the same phase, so the camera traces a
                // loop about its rest point, scaled by Scale and the amplitude.
                offset += new Vector3(info.PositionInfluence.X * (float)System.Math.Sin(phase), info.PositionInfluence.Y * (float)System.Math.Cos(phase),
                    info.PositionInfluence.Z * (float)System.Math.Sin(phase)) * (info.Scale * amplitude);
            }
            _shakes.RemoveAll(shake => shake.State == ShakeState.Inactive);
            // Once every shake has ended the summed offset is zero, and this line takes back the
            // last offset still applied.
            camera.transform.position += offset - _offset;
            _offset = offset;
        }
    }
}
