using System;
using Utility;

namespace Cameras
{
    /// <summary>
    /// The arena's cameras; the director moves them for the arena's scenes.
    /// </summary>
    public class CameraManager : SingletonMonoBehaviour<CameraManager>
    {
        public CameraDirector Director { get; } = new CameraDirector();

        public class CameraDirector
        {
            /// <summary>
            /// Moves the camera in to the arena, then calls onFinish.
            /// </summary>
            public void ZoomIn(Action onFinish)
            {
                throw new NotImplementedException();
            }
        }
    }
}
