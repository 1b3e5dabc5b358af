using UnityEngine;

namespace Obstacles
{
    /// <summary>
    /// A breakable object on the board; a moving actor that touches it breaks it.
    /// </summary>
    public class ObstacleBase : MonoBehaviour
    {
        public virtual void Hit()
        {
            Destroy(gameObject);
        }
    }
}
