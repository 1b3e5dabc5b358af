/*
 * Plays a delayed effect on a child object of the owner, aimed at a target or a fixed direction,
 * for a set time. The constructor creates the child, Follow arms a run, and the caller must call
 * Update with a frame delta. Update waits for startTime, fires OnStart, attaches the effect and
 * fires OnEffectAttach. It then re-aims every frame and stops with OnFinish once totalProcessTime
 * has passed.
 */
using Common.StaticData;
using Common.StaticData.Action;
using Effect;
using UnityEngine;

namespace Projectile
{
    // firepannel 사용
    public class OwnerFollowerWithBaseHitInfo
    {
        private GameObject _owner;
        private GameObject _target;
        private Vector3 _worldDirection;
        private GameObject _followObj;
        private float _hitInterval;
        private int _maxHitCount;
        private float _startTime;
        private Vector3 _offset;
        private float _totalProcessTime;
        private VAPathInfo _effectPath;

        private float _passedTime;
        private bool _isActive;
        private int _effectSerial;
        private bool _isStarted;

        public delegate void OnStartFunc();

        public delegate void OnEffectAttachFunc();

        public delegate void OnFinishFunc();

        public OnStartFunc OnStart;
        public OnEffectAttachFunc OnEffectAttach;
        public OnFinishFunc OnFinish;

        public OwnerFollowerWithBaseHitInfo(GameObject owner,
            float hitInterval,
            int maxHitCount,
            float startTime,
            OffsetInfo offsetInfo,
            float totalProcessTime,
            VAPathInfo effectPath)
        {
            _owner = owner;
            _hitInterval = hitInterval;
            _maxHitCount = maxHitCount;
            _startTime = startTime;
            _offset = new Vector3(offsetInfo.X, offsetInfo.Y, offsetInfo.Z);
            _totalProcessTime = totalProcessTime;
            _effectPath = effectPath;

            // The child object is parented to the owner at zero local offset, so it moves with the
            // owner; Update later moves it to the configured offset.
            _followObj = new GameObject("follow");
            _followObj.transform.parent = _owner.transform;
            _followObj.transform.localPosition = Vector3.zero;
            _followObj.transform.localRotation = Quaternion.identity;
        }

        public GameObject Target => _target;

        /// <summary>
        /// isStrong is not used; each call restarts timing, detaches the previous effect and forces a
        /// fresh effect attach.
        /// </summary>
        public void Follow(Vector3 worldDirection, bool isStrong)
        {
            _worldDirection = worldDirection;
            _passedTime = 0f;
            _isActive = true;
            _isStarted = false;
            EffectManager.Instance.Detach(_effectSerial);
            _effectSerial = 0;
        }

        public void SetTarget(GameObject target)
        {
            _target = target;
        }

        public void Update(float dt)
        {
            if (_isActive == false)
                return;

            // Time counts from the Follow call, so startTime and totalProcessTime share the same
            // origin. With startTime 0.5 and totalProcessTime 2, the effect shows for about 1.5
            // seconds.
            _passedTime += dt;
            if (_passedTime < _startTime)
                return;
            // OnStart fires once per Follow call, on the first frame past startTime.
            if (_isStarted == false)
            {
                _isStarted = true;
                OnStart?.Invoke();
            }

            _followObj.transform.localPosition = _offset;

            // A zero serial means no effect is attached yet; Follow zeroes it, so each run
            // attaches anew.
            if (_effectSerial == 0)
            {
                // 이펙트 셋팅
                _effectSerial = EffectManager.Instance.Attach(_followObj, _effectPath);
                // 팀 컬러를 적용한다
                EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner);
                OnEffectAttach?.Invoke();
            }

            // A set target takes priority, and its direction is flattened so the effect turns only
            // around the vertical axis. Without a target a non-zero world direction is used;
            // otherwise rotation is left as it was.
            if (_target != null)
            {
                var targetDirection = _target.transform.position - _followObj.transform.position;
                targetDirection.y = 0f;
                _followObj.transform.rotation = Quaternion.FromToRotation(Vector3.forward, targetDirection);
            }
            else if (_worldDirection != Vector3.zero)
            {
                _followObj.transform.rotation = Quaternion.FromToRotation(Vector3.forward, _worldDirection);
            }

            if (_passedTime >= _totalProcessTime)
            {
                _isActive = false;
                _isStarted = false;
                EffectManager.Instance.Detach(_effectSerial);
                OnFinish?.Invoke();
            }
        }
    }
}
