/*
 * Input contract: Press, Drag and Release take world positions, Drag and Release return a bool,
 * and Release also outputs direction, speed rate and position.
 */
using Pool;
using UnityEngine;

namespace Controllers
{
    interface IInputController
    {
        void Init();
        void SetArrowSharer(ArrowSharer sharer);
        void Enable();
        void Disable();
        void Shot();
        void SetShotDraggablePosition(Vector3 position);
        void Press(Vector3 worldPos);
        bool Drag(Vector3 worldPos);
        bool Release(Vector3 worldPos, out Vector3 direction, out float speedRate, out Vector3 position);
    }
}
