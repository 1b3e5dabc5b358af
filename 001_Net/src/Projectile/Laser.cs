/*
 * Shows a timed laser effect anchored on its owner. Init copies the owner's pose, and Active
 * attaches the effect and starts the clock. Update keeps the laser at the owner's position until
 * the duration passes, then detaches the effect and calls OnDone. RotateToTarget sets its aim, and
 * length and radius only shape the editor gizmo.
 */
using Common;
using Common.StaticData;
using Common.StaticData.Skill;
using Effect;
using UnityEngine;

namespace Projectile
{
    // 리소스 orange_laser를 사용함
    public class Laser : MonoBehaviour
    {
        private Actor _owner;
        private VAPathInfo _effectPath;
        private int _effectSerial;
        private float _time;
        private float _duration;
        private bool isActive;
        private float _length;
        private float _radius;

        public delegate void OnDoneFunc();

        public OnDoneFunc OnDone;
        public bool IsActive => isActive;

        public void Init(Actor owner, VAPathInfo effectPath)
        {
            _owner = owner;
            _effectPath = effectPath;
            transform.position = _owner.transform.position;
            transform.rotation = _owner.transform.rotation;
        }

        public void Active(float duration, float length, float radius)
        {
            isActive = true;
            _time = 0;
            _duration = duration;
            // Drops any effect from an earlier activation before attaching a new one, so repeated
            // Active calls keep a single effect.
            EffectManager.Instance.Detach(_effectSerial);
            _effectSerial = EffectManager.Instance.Attach(gameObject, _effectPath);
            
            // 이펙트 팀 색상 설정
            EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner?.gameObject);
            
            _length = length;
            _radius = radius;
        }

        public void RotateToTarget(Vector3 targetPosition)
        {
            var direction = (targetPosition - transform.position).normalized;
            transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        private void Update()
        {
            if (!isActive)
                return;

            _time += Time.deltaTime;
            // Follows the owner's position only; rotation stays as set by Init or RotateToTarget.
            transform.position = _owner.transform.position;

            // The laser stays on for the whole duration and stops on the first frame past it.
            if (_time > _duration)
            {
                isActive = false;
                if (_effectSerial != 0)
                {
                    EffectManager.Instance.Detach(_effectSerial);
                    _effectSerial = 0;
                }

                OnDone?.Invoke();
            }
        }

        private void OnDrawGizmos()
        {
            if (!isActive)
                return;

            Gizmos.color = Color.green;

            var prevMat = Gizmos.matrix;
            Gizmos.matrix = transform.localToWorldMatrix;

            // Corners lie in the laser's local space at height 0.1: radius 1 and length 5 draw a 2
            // by 5 rectangle reaching forward from the origin.
            var lt = new Vector3(-_radius, 0.1f, _length);
            var rt = new Vector3(_radius, 0.1f, _length);
            var lb = new Vector3(-_radius, 0.1f, 0f);
            var rb = new Vector3(_radius, 0.1f, 0f);

            Gizmos.DrawLine(lt, rt);
            Gizmos.DrawLine(rt, rb);
            Gizmos.DrawLine(rb, lb);
            Gizmos.DrawLine(lb, lt);

            Gizmos.matrix = prevMat;
        }
    }
}
