/*
 * Tells InputHandler whether a screen point is over registered UI, so such touches start no shot
 * or long press. UIRaycastTarget components register themselves, and any GraphicRaycaster on the
 * same GameObject is kept. IsEntered reports true while ForceBlock is set, or when raycasting the
 * point through every kept raycaster returns any result. Instance creates a GameObject with this
 * component on first access.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Input
{
    public class UIRaycaster : MonoBehaviour
    {
        static UIRaycaster _instance;
        public static UIRaycaster Instance
        {
            get
            {
                // Unity's null check also treats a destroyed instance as null, so a fresh one is
                // created then.
                if (_instance == null)
                {
                    GameObject raycasterObject = new GameObject("UIRaycaster");
                    _instance = raycasterObject.AddComponent<UIRaycaster>();
                }
                return _instance;
            }
        }
        public bool ForceBlock
        { get; set; }

        private void Awake()
        {
            // An instance created on first use keeps the registrations it already holds.
            if (_instance == null)
            {
                _instance = this;
            }

            // With multi-touch off, one finger drives input, which matches InputHandler reading
            // only the first touch.
            UnityEngine.Input.multiTouchEnabled = false;
        }

        private List<UIRaycastTarget> _raycastTargets = new List<UIRaycastTarget>();
        private List<GraphicRaycaster> _graphicRaycasters = new List<GraphicRaycaster>();

        List<RaycastResult> _raycastResults = new List<RaycastResult>();
        /// <summary>
        /// Reused for every check; only its position is set, so raycasts see no other pointer data.
        /// </summary>
        PointerEventData _pointerEventData = new PointerEventData(null);

        public void Register(UIRaycastTarget raycastTarget)
        {
            _raycastTargets.Add(raycastTarget);
            GraphicRaycaster raycaster = raycastTarget.GetComponent<GraphicRaycaster>();
            if (raycaster != null)
            {
                _graphicRaycasters.Add(raycaster);
            }
        }

        public void Unregister(UIRaycastTarget raycastTarget)
        {
            if (_raycastTargets.Contains(raycastTarget))
            {
                _raycastTargets.Remove(raycastTarget);
            }

            GraphicRaycaster raycaster = raycastTarget.GetComponent<GraphicRaycaster>();
            if (raycaster != null)
            {
                _graphicRaycasters.Remove(raycaster);
            }
        }

        public bool IsEntered(Vector3 screenPosition)
        {
            return ForceBlock || CheckEntered(screenPosition);
        }

        bool CheckEntered(Vector3 screenPosition)
        {
            _raycastResults.Clear();
            _pointerEventData.position = screenPosition;

            for (int i = 0; i < _graphicRaycasters.Count; i++)
            {
                // All raycasters append to one shared list, so any hit on any canvas counts.
                _graphicRaycasters[i].Raycast(_pointerEventData, _raycastResults);
            }
            return _raycastResults.Count > 0;
        }
    }
}
