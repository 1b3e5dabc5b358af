/*
 * Drives a homing projectile. Init stores the Homing data. Active places the missile at the owner
 * and sets its first heading, and after the data's StartTime delay DelayActive attaches the effect
 * and enables flight. Update moves it forward each frame while steering toward the target, and
 * ends the flight by detaching the effect and raising OnArrived when it is close enough or has
 * flown for _timeoutSeconds. Calling Active again stops any pending delay and starts over.
 */
using Common;
using Common.StaticData.Skill.Projectile;
using Common.Types;
using Effect;
using UnityEngine;
using Homing = Common.StaticData.Skill.Projectile.Homing;

namespace Projectile
{
    public class HomingMissile : TargetProjectile
    {
        private float _damage;

        // 다른 액터로 오인해서 영원히 충돌실패될 수 있기에,
        // 일정 시간 이상 경과되면 자동으로 종료
        private float _duration;
        /// <summary>
        /// Upper bound on flight time in seconds, checked against _duration in Update; reaching it
        /// counts as arrival.
        /// </summary>
        private float _timeoutSeconds = 10;
        private ActorBase _owner;
        private ActorBase _target;
        private Homing _info;
        private int _effectSerial;
        private bool _isActive;
        private Coroutine _activeCoroutine;

        public Homing Info => _info;

        private void Start()
        {
        }

        public override void Init(IProjectileMove info)
        {
            _info = (Homing)info;
        }

        public override void Active(ActorBase owner, ActorBase target)
        {
            // The short form launches with zero damage; dir only matters when the data is not
            // straight.
            Active(owner, target, 0f, Vector3.back);
        }

        public override void Active(ActorBase owner, ActorBase target, float damage, Vector3 dir)
        {
            _owner = owner;
            _target = target;
            _damage = damage;

            transform.position = owner.transform.position;
            // Straight missiles start aimed at the target; otherwise the launch heading comes from
            // dir, reversed when the owner is not on the Ally team.
            if (_info.IsStraight)
                transform.rotation = Quaternion.LookRotation(_target.transform.position - transform.position);
            else
            {
                // 클라이언트 아군 진영 & 쏜 사람이 클라이언트의 아군
                // 클라이언트 적군 진영 & 쏜 사람이 클라이언트의 적군
                if (owner.Team == TeamType.Ally)
                    transform.rotation = Quaternion.LookRotation(dir);
                else
                    transform.rotation = Quaternion.LookRotation(-dir);
            }

            if (_activeCoroutine != null)
                StopCoroutine(_activeCoroutine);
            _activeCoroutine = StartCoroutine(DelayActive(_info.StartTime));
        }

        protected System.Collections.IEnumerator DelayActive(float delay)
        {
            yield return new WaitForSeconds(delay);
            _isActive = true;
            _duration = 0f;
            if (_effectSerial != 0)
                EffectManager.Instance.Detach(_effectSerial);
            _effectSerial = EffectManager.Instance.Attach(gameObject, _info.EffectPath?.GetValue());
            // 이펙트 팀 색상 설정
            EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner?.gameObject);
            _activeCoroutine = null;
        }

        private void Update()
        {
            if (_target == null)
                return;
            if (!_isActive)
                return;

            var deltaTime = Time.deltaTime;
            _duration += deltaTime;

            // Step length for this frame in world units, with Speed given per second.
            float speed = (_info.Speed * deltaTime) / 1f;

            // 목표물 방향
            var direction = _target.transform.position - transform.position;
            // 목표물에 도달 예상 좌표
            var expectedPosition = transform.position + direction.normalized * speed;
            // 목표물과 도달 예상 좌표와의 거리 계산
            float distSqr = (expectedPosition - _target.transform.position).sqrMagnitude;

            // Arrival happens when the predicted point is within one step of the target. For
            // example, Speed 20 in a 0.05 s frame gives a 1-unit step, so a predicted gap under 1
            // unit ends the flight.
            if (distSqr < speed * speed || _duration >= _timeoutSeconds)
            {
                EffectManager.Instance.Detach(_effectSerial);
                _effectSerial = 0;
                OnArrived?.Invoke(_target, Vector3.zero, _damage);
                _isActive = false;
                return;
            }

            transform.Translate(Vector3.forward * speed, Space.Self);
            // After 3 seconds, or once within 3 units (distSqr 9), the missile snaps to face the
            // target; before that it turns gradually.
            if (_duration > 3f || distSqr < 9.0f)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
            else
            {
                // Turn rate grows with flight time: RotateSpeed 2, a 0.02 s frame and 1 s elapsed
                // give a Lerp factor of 0.04.
                float turnFactor = (_info.RotateSpeed * deltaTime) * _duration;
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), turnFactor);
            }
        }
    }
}
