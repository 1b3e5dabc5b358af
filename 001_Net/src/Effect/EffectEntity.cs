/*
 * Drives one part of a composite effect: a prefab instance whose child particle systems,
 * animation, audio source and trail start and stop together. Init caches these components and
 * leaves everything stopped and hidden. Attach wraps the instance in a generated parent placed on
 * a target bone with an offset and rotation, then reserves a start. UpdateEffect starts the part
 * once the controller clock reaches its start time, and LateUpdate keeps the offset, rotation and
 * scale in force. Detach stops everything and destroys the wrapper; non-looping parts also
 * schedule their own end through EffectManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;

using DynamicInfo;

namespace Effect
{
    [System.Serializable]
    public class EffectEntity : MonoBehaviour
    {
        /// <summary>
        /// Read by Attach, UpdateTransform, StartEffect and UpdateEffect, so Init(EffectMutation)
        /// must run first.
        /// </summary>
        EffectMutation _mutationInfo;

        /// <summary>
        /// The wrapper created by Attach. It is the transform.parent that UpdateTransform rewrites,
        /// and Detach destroys it.
        /// </summary>
        GameObject _parentObject;

        /// <summary>
        /// Set by Attach and consumed by the first UpdateEffect that reaches StartTime, giving one
        /// StartEffect per attach.
        /// </summary>
        bool _reserved;
        bool _attached;

        /// <summary>
        /// The offset after the team adjustment in Attach, reapplied each LateUpdate while position
        /// is not frozen.
        /// </summary>
        Vector3 _localOffset;

        /// <summary>
        /// Handle from EffectManager.StartWaitDestroy, kept so Detach can stop the scheduled end.
        /// </summary>
        Coroutine _reservedDestroy;

        /// <summary>
        /// EffectController.Detach leaves entities in place when they are both active and IsWorld.
        /// </summary>
        public bool IsWorld => _mutationInfo.FreezePosition && _mutationInfo.FreezeRotation;
        public bool IsAttached => _attached;

        protected ParticleSystem[] ParticleSystems;
        protected Animation Anim;
        protected AudioSource Audio;
        protected TrailRenderer Trail;

        protected Transform AttachTarget;

        /// <summary>
        /// Only particle systems that carry a TeamColorApplier get an entry; ApplyTeamColor skips
        /// the rest.
        /// </summary>
        protected Dictionary<ParticleSystem, TeamColorApplier> TeamColorAppliers = new Dictionary<ParticleSystem, TeamColorApplier>();

        public void Init(EffectMutation effectMutation)
        {
            _mutationInfo = effectMutation;
            Init();
        }

        void Init()
        {
            this.transform.position = Vector3.zero;
            this.transform.localPosition = Vector3.zero;

            ParticleSystems = this.GetComponentsInChildren<ParticleSystem>();
            Anim = this.GetComponentInChildren<Animation>();
            Audio = this.GetComponentInChildren<AudioSource>();
            Trail = this.GetComponentInChildren<TrailRenderer>();

            this.gameObject.SetActive(false);


            // Cleared on each Init, because Dictionary.Add throws on a system recorded by an
            // earlier Init of the same instance.
            TeamColorAppliers.Clear();

            if(ParticleSystems != null)
            {
                foreach(var particle in ParticleSystems)
                {
                    // 일단 초기에 멈추는 걸로
                    particle.Stop();

                    var applier = particle.GetComponent<TeamColorApplier>();
                    if(applier != null)
                        TeamColorAppliers.Add(particle, applier);
                }
            }

            if (Anim != null)
                Anim.Stop();

            if (Audio != null)
                Audio.Stop();

            if (Trail != null)
                Trail.Clear();
        }

        public void ApplyTeamColor(Transform targetTransform, bool needLog)
        {
            if (ParticleSystems == null)
                return;

            foreach(var particleSystem in ParticleSystems)
            {
                if(TeamColorAppliers.ContainsKey(particleSystem))
                    TeamColorAppliers[particleSystem].Apply(targetTransform, particleSystem, needLog);
            }

        }

        /// <summary> 효과 색깔 </summary>
        public void ApplyColor(Color color, bool directly)
        {
            if (ParticleSystems == null)
                return;

            foreach (var particleSystem in ParticleSystems)
            {
                // 바로 바꿀 때는 정지 후 재생해야 함.
                if (directly)
                    particleSystem.Stop();

                // The module struct passes its property writes through to the particle system, so
                // setting the local copy is enough.
                var main = particleSystem.main; // 구조체
                main.startColor = color;

                if (directly)
                    particleSystem.Play();
            }
        }

        void LateUpdate()
        {
            UpdateTransform();
        }

        public void UpdateTransform()
        {
            if (_attached == false || this.transform == AttachTarget)
                return;

            // While position is not frozen, the offset is reasserted every frame. With
            // FreezeRotation also set, the wrapper's world rotation is pinned to the configured
            // Rotation even when its parent turns.
            if(_mutationInfo.FreezePosition == false)
            {
                if (AttachTarget != null)
                    this.transform.parent.localPosition = _localOffset;

                if (_mutationInfo.FreezeRotation)
                    this.transform.parent.rotation = Quaternion.Euler(_mutationInfo.Rotation);
            }

            if (_mutationInfo.FreezeScale)
            {
                Vector3 mutationScale = _mutationInfo.Scale;
                Vector3 entityScale = this.transform.lossyScale;
                Vector3 local = this.transform.localScale;

                // Each axis is corrected so that world scale matches the configured Scale.
                // Differences up to 0.01 and zero world axes are skipped. Example: configured x of
                // 1, world x of 2 and local x of 1 give a new local x of 0.5.
                if (entityScale.x != 0 && Mathf.Abs(mutationScale.x - entityScale.x) > 0.01f)
                    local.x *= mutationScale.x / entityScale.x;
                if (entityScale.y != 0 && Mathf.Abs(mutationScale.y - entityScale.y) > 0.01f)
                    local.y *= mutationScale.y / entityScale.y;
                if (entityScale.z != 0 && Mathf.Abs(mutationScale.z - entityScale.z) > 0.01f)
                    local.z *= mutationScale.z / entityScale.z;

                this.transform.localScale = local;
            }
        }

        /// <summary>
        /// 이펙트 생성 후 호출
        /// </summary>
        /// <param name="effectControllerName">부모의 이름</param>
        /// <param name="target">붙힐 게임오브젝트</param>
        public void Attach(string effectControllerName, GameObject target)
        {
            if (_attached)
                return;

            _parentObject = new GameObject($"{effectControllerName} {this.gameObject.name}(parent)");
            _parentObject.transform.position = Vector3.zero;
            _parentObject.transform.rotation = Quaternion.identity;
            _parentObject.transform.localScale = Vector3.one;

            this.transform.parent = _parentObject.transform;
            this.transform.localPosition = Vector3.zero;
            this.transform.localScale = _mutationInfo.Scale;
            this.transform.localRotation = Quaternion.identity;

            AttachTarget = null;
            
            // When the bone name is empty or the search returns null, the target itself is used.
            if (!string.IsNullOrEmpty(_mutationInfo.BoneName))
                AttachTarget = target.transform.FindRecursive(_mutationInfo.BoneName);

            if (AttachTarget == null)
                AttachTarget = target.transform;

            // The wrapper becomes the target's child only when neither position nor rotation is
            // frozen. Passing false keeps its origin-based local values, so it sits on the target
            // and follows it. Otherwise the instance is moved to the target's position once and
            // the wrapper stays at the scene root.
            if (_mutationInfo.FreezePosition == false && _mutationInfo.FreezeRotation == false)
                _parentObject.transform.SetParent(AttachTarget.transform, false);
            else
                this.transform.position = AttachTarget.transform.position;

            var teamInfo = MyInfo.Instance;
            // For the blue team, unless FixedOffset is set, the offset is mirrored in x and z
            // while y is kept: Offset (1, 2, 3) becomes (-1, 2, -3).
            bool turnOffsetOver = teamInfo.IsOurTeam(Common.Types.TeamType.Blue) && _mutationInfo.FixedOffset == false;
            if (turnOffsetOver)
            {
                _localOffset = -_mutationInfo.Offset;
                _localOffset.y = _mutationInfo.Offset.y;
            }
            else
            {
                _localOffset = _mutationInfo.Offset;
            }
            this.transform.parent.localPosition = _localOffset;

            // The configured rotation is composed onto the wrapper's current rotation.
            _parentObject.transform.rotation = _parentObject.transform.rotation * Quaternion.Euler(_mutationInfo.Rotation);

            _attached = true;
            _reserved = true;
            _reservedDestroy = null;

        }

        /// <summary>
        /// 이펙트 제거 시 호출
        /// </summary>
        public void Detach()
        {
            if (_attached == false)
                return;

            _attached = false;

            // Detach can come before the scheduled end, so the pending coroutine is stopped here.
            if (_reservedDestroy != null)
                EffectManager.Instance.StopCoroutine(_reservedDestroy);

            if (ParticleSystems != null)
            {
                foreach (var element in ParticleSystems)
                {
                    if (element != null)
                        element.Stop();
                }
            }

            if (Audio != null)
                Audio.Stop();

            if (Trail != null)
                Trail.Clear();

            // The instance itself is only hidden and unparented. EffectController.FinishEffect
            // hands its GameObject back to the pool.
            if (this.gameObject != null)
            {
                this.gameObject.SetActive(false);
                this.transform.parent = null;
                Destroy(_parentObject);
            }
        }

        /// <summary>
        /// 파티클 시스템,애니매이션 재생 속도 조절. (기본 1)
        /// </summary>
        /// <param name="rate">파티클 속도</param>
        public void SetSpeed(float rate)
        {
            if(ParticleSystems != null)
            {
                foreach(var element in ParticleSystems)
                {
                    var main = element.main; // 구조체
                    main.simulationSpeed = rate;
                }
            }

            if(Anim != null && Anim.clip != null)
            {
                // Only the state of the default clip gets the new speed.
                Anim[Anim.clip.name].speed = rate;
            }
        }

        void StartEffect()
        {
            gameObject.SetActive(true);

            if (ParticleSystems != null)
            {
                foreach (var element in ParticleSystems)
                    element.Play();
            }

            if (Anim != null)
            {
                if (Anim.clip != null)
                    Anim.Play(Anim.clip.name);
            }

            if (Audio != null)
                Audio.Play();

            if (Trail != null)
                Trail.Clear();

            // Looping parts get no scheduled end and run until Detach.
            if (!_mutationInfo.IsLoop)
                _reservedDestroy = EffectManager.Instance.StartWaitDestroy(this, _mutationInfo.PlayTime);
        }

        public void UpdateEffect(float elapsed)
        {
            // Example: with StartTime 0.5, the part stays hidden until the controller's elapsed
            // time reaches 0.5, and then it starts once.
            if (_reserved && elapsed >= _mutationInfo.StartTime)
            {
                _reserved = false;
                this.StartEffect();
            }
        }
    }
}
