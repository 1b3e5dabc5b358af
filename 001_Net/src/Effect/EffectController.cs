/*
 * Runs one pooled composite effect. InitEffect takes one instance per EffectMutation prefab from
 * the EffectPool, makes sure each has an EffectEntity, and fires OnStartEffect. Attach then binds
 * the entities to a target. Each frame advances a shared clock, scaled by the current speed, that
 * the entities use to start at their own start times. When PlayTime is reached, FinishEffect
 * detaches the entities, returns them to the pool and fires OnFinishEffect.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Effect
{
    /// <summary>
    /// 이펙트 인스턴스
    /// </summary>
    public class EffectController : MonoBehaviour, IController
    {
        public delegate void OnFinishEffectDelegate(EffectController ec);
        public delegate void OnStartEffectDelegate(EffectController ec);

        public event OnStartEffectDelegate OnStartEffect;
        public event OnFinishEffectDelegate OnFinishEffect;

        private EffectPool _pool;
        /// <summary>
        /// Assigned by InitEffect and only exposed through Serial.
        /// </summary>
        private int _serial = 0;

        public List<EffectMutation> EffectMutationList = new List<EffectMutation>();
        private List<EffectEntity> _effectList = new List<EffectEntity>();

        public float PlayTime = 0f; // 해당 시간이 지나면 이펙트 종료

        /// <summary>
        /// Speed-scaled seconds since InitEffect, checked against PlayTime here and against each
        /// entity's StartTime in EffectEntity.UpdateEffect.
        /// </summary>
        private float _elapsedTime;
        private bool _isPlaying = false;

        private float _currentSpeed = 1;

        public bool IsPlaying => _isPlaying;
        public int Serial => _serial;

        private void Update()
        {
            UpdateByTime(Time.deltaTime);
        }

        /// <summary>
        /// 이펙트 분리
        /// </summary>
        public void Detach()
        {
            for (int i = 0; i < _effectList.Count; ++i)
            {
                EffectEntity entity = _effectList[i];

                if (entity != null)
                {
                    // Entities that are already visible and have both position and rotation frozen
                    // stay in place, so world-fixed parts keep playing after the rest are removed.
                    if (entity.gameObject.activeSelf && entity.IsWorld)
                        continue;

                    entity.Detach();
                }
            }
        }

        /// <summary>
        /// 이펙트 붙히기
        /// </summary>
        /// <param name="target">GameObject</param>
        public void Attach(GameObject target)
        {
            for (int i = 0; i < _effectList.Count; ++i)
            {
                EffectEntity entity = _effectList[i];

                if (entity == null)
                    _effectList.RemoveAt(i--);
                else
                    entity.Attach(this.name, target);
            }
        }

        /// <summary>
        /// 이펙트 동작 속도 조절
        /// </summary>
        public void SetSpeed(float speed)
        {
            // Also scales the clock in UpdateByTime, so entity start times and PlayTime arrive
            // faster or slower at the same rate.
            _currentSpeed = speed;

            for (int i = 0; i < _effectList.Count; ++i)
            {
                EffectEntity entity = _effectList[i];

                if (entity == null)
                    _effectList.RemoveAt(i--);
                else
                    entity.SetSpeed(speed);
            }
        }

        public void ApplyTeamColor(Transform teamObject, bool needLog)
        {
            for (int i = 0; i < _effectList.Count; ++i)
            {
                EffectEntity entity = _effectList[i];

                if (entity == null)
                    continue;

                entity.ApplyTeamColor(teamObject, needLog);
            }
        }

        public void ApplyColor(Color color, bool directly)
        {
            for (int i = 0; i < _effectList.Count; ++i)
            {
                EffectEntity entity = _effectList[i];

                if (entity == null)
                    continue;

                entity.ApplyColor(color, directly);
            }
        }

        /// <summary>
        /// 이펙트 컨트롤러 초기화
        /// </summary>
        /// <param name="pool">이펙트 컨트롤러가 관리할 풀객체</param>
        /// <param name="serial">이펙트 컨트롤러 시리얼 번호</param>
        public void InitEffect(EffectPool pool, int serial)
        {
            _pool = pool;
            _serial = serial;

            _elapsedTime = 0f;
            // Rebuilt on every init, so a reused controller carries no entities from its previous
            // run.
            _effectList.Clear();
            _isPlaying = true;

            for (int i = 0; i < EffectMutationList.Count; ++i)
            {
                EffectMutation info = EffectMutationList[i];
                if (info == null || info.EffectPrefab == null)
                    continue;

                var effect = pool.Take(info.EffectPrefab);
                EffectEntity entity = effect.GetComponent<EffectEntity>();

                if (entity == null)
                    entity = effect.AddComponent<EffectEntity>();

                // EffectEntity.Init leaves the instance hidden and stopped; nothing shows until
                // Attach and a later update start it.
                entity.Init(info);
                _effectList.Add(entity);
            }

            if (OnStartEffect != null)
                OnStartEffect(this);
        }

        private void UpdateEffects()
        {
            for (int i = 0; i < _effectList.Count; ++i)
            {
                EffectEntity entity = _effectList[i];
                if (entity == null)
                    continue;

                entity.UpdateEffect(_elapsedTime);
            }
        }

        /// <summary>
        /// 경과 시간으로 이펙트 갱신
        /// </summary>
        /// <param name="dt">Delta Time</param>
        public void UpdateByTime(float dt)
        {
            // Example: dt 0.02 at speed 2 adds 0.04 seconds.
            _elapsedTime += dt * _currentSpeed;
            // A PlayTime of zero or less disables the limit, so the effect runs until FinishEffect
            // is called directly.
            if (PlayTime > 0f && _elapsedTime >= PlayTime)
            {
                _elapsedTime = 0f;
                this.FinishEffect(false);
                return;
            }

            UpdateEffects();
        }

        /// <summary>
        /// 이펙트를 강제 종료한다.
        /// </summary>
        /// <param name="force">이펙트 강제 종료할 지.</param>
        public void FinishEffect(bool force)
        {
            foreach(var entity in _effectList)
            {
                if (entity == null)
                    continue;

                entity.Detach();

                // Without a pool, entities are detached but not handed back anywhere.
                if (_pool == null)
                    continue;

                _pool.Return(entity.gameObject);
            }

            _isPlaying = false;

            // Subscribers run after _isPlaying is already false.
            if (OnFinishEffect != null)
                OnFinishEffect(this);
        }
    }
}
