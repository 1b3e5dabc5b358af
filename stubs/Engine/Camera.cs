// Stands in for the Unity engine's Camera, which renders nothing.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A 60 degree vertical field of view from its transform.</summary>
    public sealed class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(Math.PI / 6.0);
            var local = new Vector3((position.x / Screen.width * 2f - 1f) * tan * Screen.width / Screen.height,
                (position.y / Screen.height * 2f - 1f) * tan, 1f);
            return new Ray { origin = transform.position, direction = (transform.rotation * local).normalized };
        }
    }
}
