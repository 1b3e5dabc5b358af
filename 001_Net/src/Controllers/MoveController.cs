/*
 * Replays a server-computed movement path for one actor. Go splits a shot result's keyframes,
 * freeze windows and damping overrides by owner serial. It keeps this actor's own keyframes and
 * hands the rest to the owning monsters. UpdateMove, called each fixed step with the current
 * frame, snaps the actor to a keyframe when its frame arrives. Between keyframes it extrapolates
 * along the last direction: parabolic movers follow a height curve, and others slow by a damping
 * rate and sweep for obstacle and teammate hits. Init must run first, because Go and TurnChanged
 * use the list it creates.
 */
using System.Collections.Generic;
using Cameras;
using Common.Simulation;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using Effect;
using UnityEngine;
using UnityEngine.Scripting;
using Utility;

namespace Controllers
{
    public class MoveController
    {
        /// <summary>
        /// Assigning a different id rebuilds the height curve: the old curve object is destroyed,
        /// and if the new move info is parabolic a prefab is instantiated under the actor at its
        /// local origin. Assigning the current id does nothing.
        /// </summary>
        public int MoveId {
            get { return this._moveId; }
            set {
                if (this._moveId != value) {
                    this._moveId = value;
                    if (this._heightGraph != null) {
                        Object.Destroy(this._heightGraph.gameObject);
                        this._heightGraph = null;
                    }
                    // StaticInfo is read after _moveId changes, so this type check sees the new
                    // move's info.
                    if (this.StaticInfo is ParabolicInfo) {
                        ParabolicInfo parabolicInfo = this.StaticInfo as ParabolicInfo;
                        GameObject heightGraphPrefab = BundleManager.Load<GameObject>(parabolicInfo.HeightGraphPrefabPath);
                        GameObject heightGraphObject = Object.Instantiate<GameObject>(heightGraphPrefab);
                        heightGraphObject.transform.parent = this._actor.transform;
                        heightGraphObject.transform.localPosition = Vector3.zero;
                        this._heightGraph = heightGraphObject.GetComponent<Utility.AnimationCurve>();
                    }
                }
            }
        }

        /// <summary>
        /// Looked up in the shared static table on each access, so it always follows the current
        /// MoveId.
        /// </summary>
        public MoveInfo StaticInfo {
            get { return StaticInfoManager.Instance.MoveInfos[this.MoveId]; }
        }

        /// <summary>
        /// While LockDirection is true, assignments are dropped without notice. Go and UpdateMove
        /// write the field directly, but they check the same flag first.
        /// </summary>
        public Vector3 TowardDir {
            get { return this._towardDir; }
            set {
                if (!this.LockDirection) {
                    this._towardDir = value;
                }
            }
        }

        public bool LockDirection { get; set; }

        /// <summary>
        /// A null list and an index past the last keyframe both count as not moving.
        /// </summary>
        public bool IsMoving {
            get { return this._positionInfos != null && this._positionIndex < this._positionInfos.Count; }
        }

        public float Speed {
            get { return this._speed; }
        }

        [Preserve]
        public MoveController(Actor actor)
        {
            this._actor = actor;
        }

        /// <summary>
        /// Black faces forward, White faces back, and any other team keeps forward. Travel
        /// direction starts equal to facing.
        /// </summary>
        public void Init()
        {
            this._towardDir = Vector3.forward;
            if (this._actor.Team == TeamType.Black) {
                this._towardDir = Vector3.forward;
            } else if (this._actor.Team == TeamType.White) {
                this._towardDir = Vector3.back;
            }

            this._moveDir = this._towardDir;
            this._positionInfos = new List<PositionInfo>();
            this._positionIndex = 0;
            // Goes through the property so that the parabolic height curve is set up for the
            // actor's move type.
            this.MoveId = System.Convert.ToInt32(this._actor.Info.ActorInfo.MoveInfoId);
            this._trailEffectSerial = 0;
        }

        /// <summary>
        /// With fewer than two positions, only the damping bounds change. Positions owned by
        /// another serial go to that monster, and positions whose owner cannot be found are
        /// dropped.
        /// </summary>
        public void Go(Dratavex.Network.Protocol.ShotResult shotResult)
        {
            // Read before the early return, so even a rejected result refreshes the bounds.
            this._minDampingSpeed = StaticInfo.MinDampingSpeed;
            this._maxDampingSpeed = StaticInfo.MaxDampingSpeed;
            int positionsCount = shotResult.Positions.Count;
            if (positionsCount < 2) {
                return;
            }

            this.AttachTrailEffect();
            this._lastHitOurTeam = null;
            this._positionIndex = 0;
            this._positionInfos.Clear();
            this._dampingSpeed = 0;
            this._nextTurnDamping = true;
            // Collects other monsters' keyframes per actor, so that each receives one list in
            // arrival order.
            Dictionary<Actor, List<PositionInfo>> positions = new Dictionary<Actor, List<PositionInfo>>();
            for (int i = 0; i < positionsCount; ++i) {
                var positionInfo = shotResult.Positions[i];
                // Server coordinates are 2D: X stays X, Y becomes world Z, and height is zero. For
                // example, (3, 5) becomes (3, 0, 5).
                PositionInfo info = new PositionInfo {
                    FrameCount = positionInfo.FrameCount,
                    Position = new Vector3(positionInfo.Position.X, 0, positionInfo.Position.Y),
                    Direction = new Vector3(positionInfo.Direction.X, 0, positionInfo.Direction.Y),
                    Speed = positionInfo.Speed
                };
                if (positionInfo.OwnerSerial != this._actor.Serial) {
                    Actor shotMonster = this._actor.GetActorContainer().GetMonster(positionInfo.OwnerSerial);
                    if (shotMonster == null) {
                        continue;
                    }
                    if (!positions.ContainsKey(shotMonster)) {
                        positions.Add(shotMonster, new List<PositionInfo>());
                    }
                    positions[shotMonster].Add(info);
                    continue;
                }
                this._positionInfos.Add(info);
            }

            foreach (var kv in positions) {
                kv.Key.ReservePositionInfos(kv.Value);
            }
            // A keyframe at frame 0 is applied at once, so the actor starts at the server's origin
            // with its speed and heading. A later first frame is left for UpdateMove to apply when
            // that frame comes.
            PositionInfo startInfo = this._positionInfos[this._positionIndex];
            if (startInfo.FrameCount == 0) {
                this._speed = startInfo.Speed;
                this._moveDir = startInfo.Direction;
                if (!this.LockDirection && this._actor.IsActiveTurn) {
                    this._towardDir = this._moveDir;
                }

                this.SetPosition(startInfo.Position);
                this._positionIndex++;
                this.RotateByTowardDir();
            }
            // Unlike positions, freeze and extend entries are always resolved by owner serial,
            // with no special case for this actor.
            int freezeInfosCount = shotResult.FreezeInfos.Count;
            Dictionary<Actor, List<MoveFreezeInfo>> freezeInfos = new Dictionary<Actor, List<MoveFreezeInfo>>();
            for (int i = 0; i < freezeInfosCount; ++i) {
                var freezeInfo = shotResult.FreezeInfos[i];
                Actor freezeMonster = this._actor.GetActorContainer().GetMonster(freezeInfo.OwnerSerial);
                if (freezeMonster == null) {
                    continue;
                }
                if (!freezeInfos.ContainsKey(freezeMonster)) {
                    freezeInfos.Add(freezeMonster, new List<MoveFreezeInfo>());
                }
                freezeInfos[freezeMonster].Add(new MoveFreezeInfo {
                    StartFrame = freezeInfo.StartFrame, EndFrame = freezeInfo.EndFrame, Speed = freezeInfo.Speed
                });
            }

            foreach (var kv in freezeInfos) {
                kv.Key.SetMoveFreezeInfo(kv.Value);
            }
            // Extend entries carry a frame and a fixed damping rate. UpdateMove adopts that rate
            // once the frame is reached.
            int extendInfosCount = shotResult.MoveExtendInfos.Count;
            Dictionary<Actor, List<MoveExtendInfo>> extendInfos = new Dictionary<Actor, List<MoveExtendInfo>>();
            for (int i = 0; i < extendInfosCount; ++i) {
                var extendInfo = shotResult.MoveExtendInfos[i];
                Actor extendMonster = this._actor.GetActorContainer().GetMonster(extendInfo.OwnerSerial);
                if (extendMonster == null) {
                    continue;
                }
                if (!extendInfos.ContainsKey(extendMonster)) {
                    extendInfos.Add(extendMonster, new List<MoveExtendInfo>());
                }
                extendInfos[extendMonster].Add(new MoveExtendInfo {
                    Frame = extendInfo.FrameCount, DampingSpeed = extendInfo.Damping
                });
            }

            foreach (var kv in extendInfos) {
                kv.Key.SetMoveExtendInfo(kv.Value);
            }
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy. Speed starts at zero, so the actor stays
        /// put until UpdateMove reaches the first keyframe's frame and snaps to it.
        /// </summary>
        public void Reserve(List<PositionInfo> positionInfos)
        {
            this._positionInfos = positionInfos;
            this._positionIndex = 0;
            this._minDampingSpeed = StaticInfo.MinDampingSpeed;
            this._maxDampingSpeed = StaticInfo.MaxDampingSpeed;
            this._speed = 0;
            this._dampingSpeed = 0.0f;
            this._nextTurnDamping = true;
        }

        /// <summary>
        /// Restarts the freeze windows from the first entry.
        /// </summary>
        public void SetFreezeInfo(List<MoveFreezeInfo> freezeList)
        {
            this._freezeInfos = freezeList;
            this._freezeIndex = 0;
        }

        /// <summary>
        /// Restarts the damping overrides from the first entry.
        /// </summary>
        public void SetExtendInfo(List<MoveExtendInfo> extendInfos)
        {
            this._extendInfos = extendInfos;
            this._extendIndex = 0;
        }

        /// <summary>
        /// Empties the list in place, which stops movement at once. Any other holder of the same
        /// list sees it emptied too.
        /// </summary>
        public void TurnChanged()
        {
            this._positionInfos.Clear();
        }

        public void FixedUpdate(float dt, int frameCount)
        {
            this.UpdateMove(dt, frameCount);
        }

        private void SetPosition(Vector3 pos)
        {
            this._actor.transform.position = pos;
        }

        /// <summary>
        /// At most one freeze window, one damping override and one keyframe are consumed per call.
        /// Reaching a keyframe returns early, so the actor does not also extrapolate that step.
        /// </summary>
        public void UpdateMove(float dt, int frameCount)
        {
            if (this._positionInfos == null || this._positionIndex >= this._positionInfos.Count) {
                return;
            }

            // The damping step is fixed rather than taken from dt, so slowing depends on the
            // number of calls. A freeze scales this step together with dt.
            float nextTurnDt = 0.033333f;
            // A window that has ended is skipped only on a damping step, so moving past it can
            // take one extra call. Inside a window, a Speed of 0.5 halves both dt and the damping
            // step.
            if (this._freezeInfos != null && this._freezeInfos.Count > this._freezeIndex) {
                MoveFreezeInfo freezeInfo = this._freezeInfos[this._freezeIndex];
                if (freezeInfo.EndFrame <= frameCount && this._nextTurnDamping) {
                    this._freezeIndex++;
                } else if (freezeInfo.StartFrame <= frameCount) {
                    dt *= freezeInfo.Speed;
                    nextTurnDt *= freezeInfo.Speed;
                }
            }
            // A positive rate set here replaces the speed-based damping rate until Go or Reserve
            // resets it.
            if (this._extendInfos != null && this._extendInfos.Count > this._extendIndex) {
                MoveExtendInfo extendInfo = this._extendInfos[this._extendIndex];
                if (extendInfo.Frame <= frameCount) {
                    this._dampingSpeed = extendInfo.DampingSpeed;
                    this._extendIndex++;
                }
            }

            // The flag flips on every call and is set true at each keyframe. As a result, the
            // first call after a keyframe does not damp, the second does, and so on alternately.
            this._nextTurnDamping = !this._nextTurnDamping;
            PositionInfo info = this._positionInfos[this._positionIndex];
            // The <= comparison means a late call still applies the keyframe, but only one
            // keyframe per call.
            if (info.FrameCount <= frameCount) {
                this.SetPosition(info.Position);
                // The direction of travel into this keyframe, used below to decide which walls and
                // summoners lie ahead.
                Vector3 oldMoveDir = this._moveDir;
                this._moveDir = info.Direction;
                this._speed = info.Speed;
                this._positionIndex++;
                this._nextTurnDamping = true;
                if (!this.LockDirection && this._actor.IsActiveTurn) {
                    this._towardDir = this._moveDir;
                    this.RotateByTowardDir();
                }
                // Re-attaches the trail if none is present. On the final keyframe, the arrival
                // block removes it again.
                this.AttachTrailEffect();
                // The final keyframe triggers arrival, swaps the trail for the shot-end effect and
                // sets the serial back to zero.
                if (this._positionIndex >= this._positionInfos.Count) {
                    this._actor.Arrived();
                    EffectManager.Instance.Detach(this._trailEffectSerial);
                    this._trailEffectSerial = 0;
                    EffectManager.Instance.Attach(this._actor.gameObject, this._actor.Info.ActorInfo.Effect.ShotEndEffectPath?.GetValue());
                }
                this.CheckWallHitEffect(this._actor.transform.position, oldMoveDir);
                this.CheckOurSummonerHitEffect(this._actor.transform.position, oldMoveDir);
                return;
            }

            // With zero speed, the actor holds still until the next keyframe snaps it.
            if (this._speed == 0) {
                return;
            }
            // Linear extrapolation: at speed 6 with dt 0.02, the actor advances 0.12 units along
            // _moveDir.
            float move = this._speed * dt;
            Vector3 pos = this._actor.transform.position + this._moveDir * move;
            // 포물선 이동 몬스터는 감속 처리를 하지 않는다.
            if (this._actor.IsActiveTurn && this.StaticInfo is ParabolicInfo) {
                // The previous keyframe bounds the current segment. A zero or negative frame gap
                // is raised to one to avoid dividing by zero.
                PositionInfo prevInfo = this._positionInfos[this._positionIndex - 1];
                int count = info.FrameCount - prevInfo.FrameCount;
                if (count <= 0) {
                    count = 1;
                }

                // Graph time is the frames since the previous entry over the gap: frame 45 with
                // entries at frames 30 and 60 gives 0.5.
                pos.y = this.GetHeightByGraph((frameCount - prevInfo.FrameCount) * 1.0f / count);

                // Parabolic movers report a full speed rate whatever their actual speed.
                this._actor.SetMoveSpeedRate(1);
                // Obstacles inside the sphere at the new position are hit on every call while they
                // overlap, with no record of earlier hits.
                int obstacleMask = LayerMask.GetMask("BreakableObject");
                Collider[] cols = Physics.OverlapSphere(pos, this._actor.Info.MoveInfo.AttackSize, obstacleMask);
                for (int i = 0; i < cols.Length; ++i) {
                    Collider col = cols[i];
                    var obstacle = col.GetComponentInParent<Obstacles.ObstacleBase>();
                    if (obstacle == null) {
                        continue;
                    }
                    obstacle.Hit();
                }
            } else {
                // Uses the override rate if one is set. Otherwise the rate is interpolated by
                // speed fraction: speed 5 of max 10 with bounds 2 and 6 gives 0.5 × 4 + 2 = 4,
                // lowering speed by about 0.133.
                float rate = 0;
                if (this._nextTurnDamping) {
                    if (this._dampingSpeed > 0) {
                        rate = this._dampingSpeed;
                    } else {
                        rate = this._speed / StaticInfo.MaxMovingSpeed * (
                            this._maxDampingSpeed - this._minDampingSpeed) + this._minDampingSpeed;
                    }

                    // pos was computed with the old speed, so the reduced speed only takes effect
                    // on the next call.
                    this._speed -= rate * nextTurnDt;
                }

                // Clamped at zero, so the zero-speed check holds the actor still from the next
                // call on.
                if (this._speed < 0) {
                    this._speed = 0;
                }

                if (this._actor.IsActiveTurn) {
                    // Stays between 0 and 1 while speed does not exceed MaxMovingSpeed.
                    float moveSpeedRate = this._speed / StaticInfo.MaxMovingSpeed;
                    this._actor.SetMoveSpeedRate(moveSpeedRate);
                }
                // Sweeps from the current position to the new one, so objects passed within a
                // single step are still detected.
                Vector3 movedPos = pos - this._actor.transform.position;
                RaycastHit[] results = Physics.SphereCastAll(this._actor.transform.position, 
                    this._actor.Info.MoveInfo.AttackSize, 
                    movedPos.normalized, movedPos.magnitude,
                    LayerMask.GetMask(new string[] { 
                        "BreakableObject", "Actor" 
                    }));
                foreach (RaycastHit hitInfo in results) {
                    var hitTarget = hitInfo.collider.GetComponentInParent<Obstacles.ObstacleBase>();
                    // Unity reports a zero point for colliders that already overlap the sphere at
                    // the sweep's start, so those hits are ignored.
                    if (hitTarget != null && hitInfo.point != Vector3.zero) {
                        hitTarget.Hit();
						CameraShaker.Instance.StartShake(
							StaticInfoManager.Instance.DirectingInfo.CameraShakePreset.HitWallId);
                        EffectManager.Instance.Attach(
                            this._actor.transform,
                            hitInfo.point,
                            StaticInfoManager.Instance.EffectInfo.HitWallEffectPath?.GetValue());
                    } else {
                        var hitActor = hitInfo.collider.GetComponentInParent<Actor>();
                        // Only other, non-summoner teammates count. _lastHitOurTeam suppresses
                        // repeats while the same teammate stays in the sweep, and only Go resets
                        // it, so A, B, A shows the effect three times.
                        if (hitActor != null && hitActor.Team == this._actor.Team &&
                            hitActor != this._actor && !hitActor.IsSummoner && this._lastHitOurTeam != hitActor && 
                            hitInfo.point != Vector3.zero) {
                            this._lastHitOurTeam = hitActor;
                            EffectManager.Instance.Attach(
                                this._actor.transform,
                                hitInfo.point,
                                StaticInfoManager.Instance.EffectInfo.OurMonsterHitEffectPath?.GetValue());
                        }
                    }
                }
            }
            // Applied on both branches. For parabolic movers this includes the curve height.
            this.SetPosition(pos);
        }

        private void RotateByTowardDir()
        {
            // LookRotation needs a nonzero vector, so a zero facing is skipped.
            if (this._actor.IsActiveTurn && this._towardDir != Vector3.zero) {
                this._actor.Rotate(Quaternion.LookRotation(this._towardDir));
            }
        }

        private float GetHeightByGraph(float time)
        {
            // The curve exists only when the move info is parabolic, and UpdateMove calls this
            // only on that branch.
            return this._heightGraph.Curve.Evaluate(time);
        }

        private void AttachTrailEffect()
        {
            // A nonzero serial means a trail is already attached. The active-turn actor gets its
            // shot trail, an actor from the inactive team gets the pushed trail, and an idle
            // active-team actor gets none.
            if (this._trailEffectSerial != 0) {
                return;
            }
            if (this._actor.IsActiveTurn) {
                this._trailEffectSerial = EffectManager.Instance.Attach(
                    this._actor.gameObject,
                    this._actor.Info.ActorInfo.Effect.ShotTrailEffectPath?.GetValue());
            } else if (!this._actor.IsActiveTeam) {
                this._trailEffectSerial = EffectManager.Instance.Attach(
                    this._actor.gameObject,
                    StaticInfoManager.Instance.EffectInfo.PushedTrailEffectPath?.GetValue());
            }
        }

        /// <summary>
        /// Extra reach beyond AttackSize for the wall and summoner checks, which run only at
        /// keyframes.
        /// </summary>
        const float AttackThresholdDistance = 0.5f;

        private void CheckWallHitEffect(Vector3 position, Vector3 direction)
        {
            // Each Stage collider within reach that is not behind the incoming direction plays its
            // own shake and effect. Heading +X, a wall whose closest point lies at +X gives dot 1
            // and plays; one at −X gives −1 and is skipped.
            int layerMask = LayerMask.GetMask("Stage");
            Collider[] cols = Physics.OverlapSphere(position, this._actor.Info.MoveInfo.AttackSize + AttackThresholdDistance, layerMask);
            for (int i = 0; i < cols.Length; ++i) {
                Collider collider = cols[i];
                Vector3 closest = collider.ClosestPoint(position);
                closest.y = 0;
                if (Vector3.Dot((closest - position).normalized, direction) < 0) {
                    continue;
                }
                
                CameraShaker.Instance.StartShake(
                        StaticInfoManager.Instance.DirectingInfo.CameraShakePreset.HitWallId);
                EffectManager.Instance.Attach(
                    this._actor.transform,
                    closest,
                    StaticInfoManager.Instance.EffectInfo.HitWallEffectPath?.GetValue());
            }
        }

        private void CheckOurSummonerHitEffect(Vector3 position, Vector3 direction)
        {
            // Only same-team summoners count. The effect is placed AttackSize from the actor
            // toward the summoner, on the flattened direction.
            int layerMask = LayerMask.GetMask("Actor");
            Collider[] cols = Physics.OverlapSphere(position, this._actor.Info.MoveInfo.AttackSize + AttackThresholdDistance, layerMask);
            for (int i = 0; i < cols.Length; ++i) {
                Collider collider = cols[i];
                Actor otherActor = collider.GetComponentInParent<Actor>();
                if (otherActor == null || otherActor.Team != this._actor.Team || !otherActor.IsSummoner) {
                    continue;
                }
                Vector3 dir = otherActor.transform.position - this._actor.transform.position;
                dir.y = 0;
                dir.Normalize();
                if (Vector3.Dot(dir, direction) < 0) {
                    continue;
                }
                CameraShaker.Instance.StartShake(
                    StaticInfoManager.Instance.DirectingInfo.CameraShakePreset.HitWallId);
                EffectManager.Instance.Attach(
                    this._actor.transform,
                    this._actor.transform.position + dir * this._actor.Info.MoveInfo.AttackSize,
                    StaticInfoManager.Instance.EffectInfo.OurSummonerHitEffectPath?.GetValue());
            }

        }

        private Actor _actor;

        /// <summary>
        /// Set by keyframes and reduced by damping between them. Between keyframes it is clamped at
        /// zero.
        /// </summary>
        private float _speed;

        /// <summary>
        /// Zero means the rate is computed from speed. Go and Reserve both reset it.
        /// </summary>
        private float _dampingSpeed;

        /// <summary>
        /// Facing used for rotation, kept separate from the travel direction because LockDirection
        /// can freeze it.
        /// </summary>
        private Vector3 _towardDir;

        private Vector3 _moveDir;

        /// <summary>
        /// Keyframes in frame order. _positionIndex points at the next one to apply.
        /// </summary>
        private List<PositionInfo> _positionInfos;

        private int _positionIndex;

        private List<MoveFreezeInfo> _freezeInfos;

        private int _freezeIndex;

        private List<MoveExtendInfo> _extendInfos;

        private int _extendIndex;

        /// <summary>
        /// The last teammate that showed a bump effect, used to avoid repeating it.
        /// </summary>
        private Actor _lastHitOurTeam;

        /// <summary>
        /// Zero means no trail is attached.
        /// </summary>
        private int _trailEffectSerial;

        private float _minDampingSpeed;

        private float _maxDampingSpeed;

        /// <summary>
        /// Damping happens only on calls where this ends up true after the flip.
        /// </summary>
        private bool _nextTurnDamping;

        /// <summary>
        /// Present only while the current move info is parabolic.
        /// </summary>
        private Utility.AnimationCurve _heightGraph;

        private int _moveId;
    }
}
