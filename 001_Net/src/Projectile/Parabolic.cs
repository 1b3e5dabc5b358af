/*
 * Flies a projectile in an arc from owner to target. Init loads a height curve from a bundled
 * prefab, and Active places the projectile at the owner and restarts a StartTime delay.
 * DelayActive then attaches the effect, aims at the target and picks a speed so the ground
 * distance takes AirTime seconds. Update moves it horizontally toward the target, sets its height
 * from the curve, and raises OnArrived once close enough.
 */
using System.Collections;
using Common;
using Common.StaticData.Skill.Projectile;
using Effect;
using UnityEngine;

namespace Projectile
{
    class Parabolic : TargetProjectile
    {
        private ActorBase _owner;
        private ActorBase _target;
        private float _duration;
        private float _distance;
        private bool _isActive;
        private AnimationCurve _animationCurve;
        private float _speed;
        private int _effectSerial;
        private float _damage;
        private Coroutine _activeCoroutine;
        private Common.StaticData.Skill.Projectile.Parabolic _info;

        public Parabolic() : base()
        {
        }

        public override void Init(IProjectileMove info)
        {
            _info = (Common.StaticData.Skill.Projectile.Parabolic)info;
            var heightGraph = BundleManager.Load<GameObject>(_info.HeightGraphPrefabPath);
            // 인스턴스 생성이 아니라, 에셋의 기본 프리팹을 가져온 것이었습니다.
            var go = Instantiate(heightGraph);
            // The instantiated curve object is kept as a child of the projectile.
            go.transform.parent = transform;
            _animationCurve = go.GetComponent<Utility.AnimationCurve>().Curve;
        }

        public override void Active(ActorBase owner, ActorBase target)
        {
            Active(owner, target, 0, Vector3.up);
        }

        public override void Active(ActorBase owner, ActorBase target, float damage, Vector3 dir)
        {
            _damage = damage;
            _owner = owner;
            _target = target;
            transform.position = _owner.transform.position;
            if (_activeCoroutine != null)
                StopCoroutine(_activeCoroutine);
            _activeCoroutine = StartCoroutine(DelayActive(_info.StartTime));
        }

        private IEnumerator DelayActive(float delay)
        {
            yield return new WaitForSeconds(delay);
            _isActive = true;
            _duration = 0;
            if (_effectSerial != 0)
                EffectManager.Instance.Detach(_effectSerial);
            _effectSerial = EffectManager.Instance.Attach(gameObject, _info.EffectPath?.GetValue());
            
            // 이펙트 팀 색상 설정
            EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner?.gameObject);
            
            transform.rotation = Quaternion.LookRotation(_target.transform.position - transform.position);
            // Distance is measured when the delay ends, not at launch. For example, 10 units with
            // AirTime 2 gives a speed of 5 units per second.
            _distance = Vector3.Distance(_owner.transform.position, _target.transform.position);
            _speed = _distance / _info.AirTime;
            _activeCoroutine = null;
        }

        private void Update()
        {
            if (!_isActive)
                return;

            var deltaTime = Time.deltaTime;
            _duration += deltaTime;

            float speed = _speed * deltaTime;

            // 목표물 방향
            var direction = _target.transform.position - transform.position;
            // Steering is horizontal only; height comes from the curve below.
            direction.y = 0f;
            // 목표물에 도달 예상 좌표
            var expectedPosition = transform.position + direction.normalized * speed;
            // 목표물과 도달 예상 좌표와의 거리 계산
            if ((expectedPosition - _target.transform.position).sqrMagnitude < 1f)
            {
                if (_effectSerial != 0)
                {
                    EffectManager.Instance.Detach(_effectSerial);
                    _effectSerial = 0;
                }

                OnArrived?.Invoke(_target, _target.transform.position, _damage);
                _isActive = false;
                return;
            }

            // Height is the curve's value at normalized flight time, set as an absolute y rather
            // than added to a base. For example, 1 s into an AirTime of 2 evaluates the curve at
            // 0.5.
            expectedPosition.y = (_animationCurve.Evaluate(_duration / _info.AirTime));
            transform.position = expectedPosition;
        }
    }
}
