using Utility;

namespace Controllers
{
    /// <summary>
    /// The arena's clock: the offset of the local clock from the server's, and the replay speed.
    /// </summary>
    public class FrameController : SingletonMonoBehaviour<FrameController>
    {
        private int _speed = 1;

        /// <summary>
        /// Positive when the local clock runs ahead of the server.
        /// </summary>
        public float ServerUtcDiffSeconds { get; set; }

        /// <summary>
        /// Frames run per frame: 50 while a recovery replays the match, 1 otherwise.
        /// </summary>
        public void SpeedUp(int speed)
        {
            _speed = speed;
        }
    }
}
