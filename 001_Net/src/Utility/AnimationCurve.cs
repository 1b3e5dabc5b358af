using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Holds a curve on a prefab, such as the height graph of a parabolic move over its flight.
    /// </summary>
    public class AnimationCurve : MonoBehaviour
    {
        public UnityEngine.AnimationCurve Curve;
    }
}
