/*
 * Registers its GameObject with UIRaycaster while alive, so its GraphicRaycaster counts in
 * IsEntered.
 */
using UnityEngine;

namespace Input
{
    public class UIRaycastTarget : MonoBehaviour
    {
        private void Awake()
        {
            UIRaycaster.Instance.Register(this);
        }

        private void OnDestroy()
        {
            UIRaycaster.Instance.Unregister(this);
        }
    }
}
