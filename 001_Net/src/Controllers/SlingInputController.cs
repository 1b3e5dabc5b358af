using System.Collections.Generic;
using Common.StaticData;
using Common.StaticInfo;
using Effect;
using Input;
using Pool;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Aims an actor's shot like a sling: the pull from the press point back to the pointer sends
    /// the actor the other way, at a speed rate growing with the pull up to MaxDragDistance, toward
    /// the point as far ahead of the actor as the pull reaches back. The drag indicator shows the
    /// pull at the shot draggable position. A release inside the cancel area, MinDragDistance
    /// around the press point and growing with the longest pull of the drag, shoots nothing.
    /// </summary>
    public class SlingInputController : IInputController
    {
        private readonly Actor _actor;
        private readonly ArrowInfo _arrowInfo = StaticInfoManager.Instance.ArrowInfo;
        private ShotCorrectionController _shotCorrection;
        private ArrowSharer _arrowSharer;
        private bool _isEnabled;
        private bool _isPressed;
        private bool _isOutOfCancelArea;
        private float _longestPull;
        private float _cancelAreaRadius;
        private Vector3 _pressPosition;
        private Vector3 _shotDraggablePosition;

        public SlingInputController(Actor actor)
        {
            _actor = actor;
        }

        public void Init()
        {
            _shotCorrection = new ShotCorrectionController();
        }

        public void SetArrowSharer(ArrowSharer sharer)
        {
            _arrowSharer = sharer;
        }

        public void Enable()
        {
            _isEnabled = true;
        }

        /// <summary>
        /// A pull under way ends without a shot.
        /// </summary>
        public void Disable()
        {
            _isEnabled = false;
            if (_isPressed)
            {
                _isPressed = false;
                _arrowSharer.DragRenderer.Hide();
                _arrowSharer.CurvedArrow.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The guide arrow stays from the release until the shot leaves.
        /// </summary>
        public void Shot()
        {
            _arrowSharer.CurvedArrow.gameObject.SetActive(false);
        }

        public void SetShotDraggablePosition(Vector3 position)
        {
            _shotDraggablePosition = position;
        }

        public void Press(Vector3 worldPos)
        {
            if (!_isEnabled)
            {
                return;
            }
            _isPressed = true;
            _isOutOfCancelArea = false;
            _longestPull = 0f;
            _cancelAreaRadius = _arrowInfo.MinDragDistance;
            _pressPosition = worldPos;
            _shotCorrection.Clear();
            _arrowSharer.DragRenderer.Show(true);
            _arrowSharer.DragRenderer.SetLine(_shotDraggablePosition, _shotDraggablePosition);
        }

        /// <summary>
        /// Shows the pull, the cancel area and the guide arrow along the aim, which the lock may
        /// hold; the indicator shakes when the pull comes back into the cancel area. True while a
        /// release would shoot.
        /// </summary>
        public bool Drag(Vector3 worldPos)
        {
            if (!_isPressed)
            {
                return false;
            }
            var pull = Pull(worldPos);
            _longestPull = Mathf.Max(_longestPull, pull.magnitude);
            var cancelAreaScale = 1f + (_arrowInfo.DragCancelAreaMaxSizeRate - 1f)
                * Mathf.Min(_longestPull / _arrowInfo.DragCancelArenaGrowingDistance, 1f);
            _cancelAreaRadius = _arrowInfo.MinDragDistance * cancelAreaScale;
            _arrowSharer.DragRenderer.SetCancelAreaScale(cancelAreaScale);
            _arrowSharer.DragRenderer.SetLine(_shotDraggablePosition, _shotDraggablePosition - pull);
            _shotCorrection.Set(Time.time, pull.normalized);

            var isOutOfCancelArea = pull.magnitude >= _cancelAreaRadius;
            if (_isOutOfCancelArea && !isOutOfCancelArea)
            {
                _arrowSharer.DragRenderer.Alert();
            }
            _isOutOfCancelArea = isOutOfCancelArea;
            if (isOutOfCancelArea)
            {
                ShowGuide(_shotCorrection.IsLocked ? _shotCorrection.LockDirection : pull.normalized, pull.magnitude);
            }
            else
            {
                _arrowSharer.CurvedArrow.gameObject.SetActive(false);
            }
            return isOutOfCancelArea;
        }

        /// <summary>
        /// The final direction is the corrected or locked aim.
        /// </summary>
        public bool Release(Vector3 worldPos, out Vector3 direction, out float speedRate, out Vector3 position)
        {
            direction = Vector3.zero;
            speedRate = 0f;
            position = _actor.transform.position;
            if (!_isPressed)
            {
                return false;
            }
            _isPressed = false;
            _arrowSharer.DragRenderer.Hide();
            var pull = Pull(worldPos);
            if (pull.magnitude < _cancelAreaRadius)
            {
                _arrowSharer.CurvedArrow.gameObject.SetActive(false);
                EffectManager.Instance.Attach(_actor.gameObject, StaticInfoManager.Instance.EffectInfo.SlingShotCancelEffectPath?.GetValue());
                return false;
            }
            _shotCorrection.Set(Time.time, pull.normalized);
            direction = _shotCorrection.Get();
            speedRate = _arrowInfo.ForceMaxShotRate ? 1f : pull.magnitude / _arrowInfo.MaxDragDistance;
            position += direction * pull.magnitude;
            ShowGuide(direction, pull.magnitude);
            return true;
        }

        /// <summary>
        /// From the pointer back to the press point on the ground, at most MaxDragDistance long.
        /// </summary>
        private Vector3 Pull(Vector3 worldPos)
        {
            var pull = _pressPosition - worldPos;
            pull.y = 0f;
            return pull.normalized * Mathf.Min(pull.magnitude, _arrowInfo.MaxDragDistance);
        }

        private void ShowGuide(Vector3 direction, float length)
        {
            var from = _actor.transform.position;
            var to = from + direction * length;
            _arrowSharer.CurvedArrow.gameObject.SetActive(true);
            _arrowSharer.CurvedArrow.SetControlPoint(new List<Vector3> { from, from, to, to });
        }
    }
}
