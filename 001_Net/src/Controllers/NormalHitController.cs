/*
 * Replays server-computed basic-attack hits at their frames. GoHit converts each hit into a
 * pending entry, mapping the 2D hit point onto the ground plane. FixedUpdate is called with the
 * current frame and fires every consecutive pending entry stamped with exactly that frame. A
 * targetless entry plays a wall shake and effect, and any other entry goes to Actor.Hit. Once
 * every entry has fired, the list is cleared.
 */
using System.Collections.Generic;
using Cameras;
using Common.StaticInfo;
using Common.Types;
using Effect;
using UnityEngine;
using UnityEngine.Scripting;
using Utility;

namespace Controllers
{
    public class NormalHitController
    {
        public NormalHitController(Actor actor)
        {
            this._actor = actor;
            this._hitInfos = new List<NormalHitInfo>();
        }

        /// <summary>
        /// Fired entries stay in the list until the last one fires, so this turns true only after
        /// the final hit.
        /// </summary>
        public bool IsEnd
        {
            get { return this._hitInfos.Count == 0; }
        }

        public void GoHit(Dratavex.Network.Protocol.ShotResult shotResult)
        {
            int hitInfoCount = shotResult.HitInfos.Count;
            for (int i = 0; i < hitInfoCount; ++i) {
                var hitInfo = shotResult.HitInfos[i];
                // A serial that resolves to no actor leaves Target null, and FixedUpdate treats
                // such an entry as a wall hit.
                this._hitInfos.Add(new NormalHitInfo {
                    FrameCount = hitInfo.FrameCount,
                    Target = this._actor.GetActorContainer().GetActor(hitInfo.TargetSerial),
                    Damage = hitInfo.Damage,
                    BackAttack = hitInfo.BackAttack,
                    HitPoint = new Vector3(hitInfo.HitPoint.X, 0, hitInfo.HitPoint.Y)
                });
            }
            
            // Entries are appended, so anything still pending from an earlier result stays ahead
            // of these new ones, and the index stays on the first entry not yet fired.
        }
        
        public void FixedUpdate(int frameCount)
        {
            if (this._hitInfos.Count == 0) {
                return;
            }

            // Matching uses exact equality, so entries must be in frame order and each frame must
            // be passed in. With entries at frames 10, 10 and 12, a call with frame 10 fires two
            // entries and stops at 12.
            while (this.index < this._hitInfos.Count) {
                NormalHitInfo info = this._hitInfos[this.index];
                if (info.FrameCount != frameCount) {
                    break;
                }

                this.index++;
                if (info.Target == null) {
                    CameraShaker.Instance.StartShake(
                        StaticInfoManager.Instance.DirectingInfo.CameraShakePreset.HitWallId);
                    EffectManager.Instance.Attach(
                        this._actor.transform,
                        info.HitPoint,
                        StaticInfoManager.Instance.EffectInfo.HitWallEffectPath?.GetValue());
                } else {
                    // 감속 아닌 몬스터의 평타는 강하게 흔들리는 연출을 한다.
                    if (this._actor.IsStrongNormalHit) {
                        CameraShaker.Instance.StartShake(this._actor.Info.ActorInfo.StrongHitCameraShakeId);
                    }
                    else if (StaticInfoManager.Instance.DirectingInfo.IgnoreHitShakeSpeed < this._actor.MoveController.Speed) {
                        // The shake depends on the attacker's current movement speed exceeding a
                        // threshold.
                        CameraShaker.Instance.StartShake(this._actor.Info.ActorInfo.HitCameraShakeId);
                    }
                    
                    // Back attacks carry both flags combined.
                    AttackType type = AttackType.Normal;
                    if (info.BackAttack) {
                        type |= AttackType.BackAttack;
                    }

                    this._actor.Hit(info.Target, info.Damage, type);
                }
            }

            // Resets only when every entry has fired.
            if (this.index >= this._hitInfos.Count) {
                this._hitInfos.Clear();
                this.index = 0;
            }
        }

        private Actor _actor;

        private struct NormalHitInfo
        {
            public int FrameCount;

            public ActorBase Target;

            public int Damage;

            public bool BackAttack;

            public Vector3 HitPoint;
        }

        private List<NormalHitInfo> _hitInfos;

        /// <summary>
        /// Index of the next entry not yet fired.
        /// </summary>
        private int index;
    }

}
