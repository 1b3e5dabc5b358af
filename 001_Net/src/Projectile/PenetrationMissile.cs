/*
 * Moves a missile in a straight line from its owner toward a fixed target point, with a visual
 * effect attached while it flies. Init places the missile at the owner's position and rotation and
 * stores the effect path. Active must come after Init: it aims the missile, resets the timer and
 * speed, and reattaches the effect. Update then moves the missile each frame until it is close to
 * the target, detaches the effect and raises OnDone.
 */
using Common.StaticData;
using Effect;
using UnityEngine;
using Utility;

namespace Projectile
{
    public class PenetrationMissile : MonoBehaviour
    {
        private Actor _owner;
        private VAPathInfo _effectPath;
        private int _effectSerial;
        private float _time;
        private float _speed;
        private bool _isActive;
        private Vector3 _targetPosition;
        private Vector3 _direction;

        public delegate void OnDoneFunc();
        public OnDoneFunc OnDone;

        public bool IsActive { get { return _isActive; } }

        public void Init(Actor owner, VAPathInfo effectPath)
        {
            _owner = owner;
            _effectPath = effectPath;
            transform.position = _owner.transform.position;
            transform.rotation = _owner.transform.rotation;
        }

        public void Active(float length, float radius, float speed, Vector3 targetPosition)
        {
            _isActive = true;
            _time = 0;
            _speed = speed;
            _targetPosition = targetPosition;
            _direction = (_targetPosition - transform.position).normalized;
            transform.rotation = Quaternion.FromToRotation(Vector3.forward, _direction);

            // Detaching any earlier effect first keeps effects from stacking when the same missile
            // is activated again.
            EffectManager.Instance.Detach(_effectSerial);
            _effectSerial = Effect.EffectManager.Instance.Attach(this.gameObject, _effectPath);
            EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner?.gameObject);
        }

        private void Update()
        {
            if (!_isActive)
                return;

            _time += Time.deltaTime;
            // Speed is in units per second and grows by elapsed seconds. For example, a speed of 10
            // becomes 11 after one second.
            _speed += Time.deltaTime;

            var currentPos = transform.position;

            // The step is scaled by frame time, so travel does not depend on frame rate. For
            // example, a speed of 10 at 0.02 seconds per frame moves 0.2 units.
            transform.position = currentPos + _direction * _speed * Time.deltaTime;

            // This uses the position from before this frame's step. A squared distance under 2
            // means the missile is within about 1.41 units of the target.
            if ((currentPos - _targetPosition).sqrMagnitude < 2f)
            {
                _isActive = false;

                // A serial of 0 marks that no effect is attached, so the effect is detached only
                // once.
                if (_effectSerial != 0)
                {
                    EffectManager.Instance.Detach(_effectSerial);
                    _effectSerial = 0;
                }

                OnDone?.Invoke();
            }
        }
    }
}
