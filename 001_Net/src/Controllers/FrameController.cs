using System;
using UnityEngine;
using Utility;

namespace Controllers
{
    /// <summary>
    /// The arena's clock: the offset of the local clock from the server's, and the fixed frames
    /// that shots play in. Frames are numbered from the last Restart without a gap, however many
    /// run in one step.
    /// </summary>
    public class FrameController : SingletonMonoBehaviour<FrameController>
    {
        private int _speed = 1;
        private int _frameCount;

        /// <summary>
        /// Positive when the local clock runs ahead of the server.
        /// </summary>
        public float ServerUtcDiffSeconds { get; set; }

        /// <summary>
        /// Each fixed frame with its length and number.
        /// </summary>
        public event Action<float, int> OnFixedFrame;

        /// <summary>
        /// Frames run per fixed step: 50 while a recovery replays the match, 1 otherwise.
        /// </summary>
        public void SpeedUp(int speed)
        {
            _speed = speed;
        }

        /// <summary>
        /// The next frame is frame 1.
        /// </summary>
        public void Restart()
        {
            _frameCount = 0;
        }

        private void FixedUpdate()
        {
            for (var i = 0; i < _speed; i++)
            {
                _frameCount++;
                OnFixedFrame?.Invoke(Time.fixedDeltaTime, _frameCount);
            }
        }
    }
}
