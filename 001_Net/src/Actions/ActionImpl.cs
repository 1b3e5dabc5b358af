/*
 * Builds an action's effect objects once, at construction, and replays them each time the action
 * is set off. Init hands it one shot's damage and extend lists, Play starts every effect and
 * counts them, and UpdateAction, called once per fixed frame, walks both lists by frame. IsDoing
 * clears only after each effect has reported done through EffectDone and both lists are spent.
 * ShowReady keeps at most one ready effect, tracked by its serial.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Action;
using Common.Types;
using Controllers;
using Effect;
using Projectile;
using UnityEngine;

namespace Actions
{
    /// <summary>
    /// Plays a monster's combo or sling action in a shot. The action's data gives its effects: a
    /// follower of the owner for each hit, a beam for each laser and a missile for each missile.
    /// Once set off it deals the server's damages at their frames and turns its effects to the
    /// moving targets at the extend frames; it is doing until those and its effects are over.
    /// </summary>
    public abstract class ActionImpl
    {
        private readonly List<OwnerFollowerWithBaseHitInfo> _followers = new List<OwnerFollowerWithBaseHitInfo>();
        private readonly List<KeyValuePair<Projectile.Laser, LaserInfo>> _lasers = new List<KeyValuePair<Projectile.Laser, LaserInfo>>();
        private readonly List<KeyValuePair<PenetrationMissile, MissileInfo>> _missiles = new List<KeyValuePair<PenetrationMissile, MissileInfo>>();
        private readonly VAHeader _readyEffectPath;
        private readonly VAHeader _activateEffectPath;
        private readonly VAHeader _hitEffectPath;
        private List<ActionDamageInfo> _damageInfos = new List<ActionDamageInfo>();
        private List<ActionExtendInfo> _extendInfos = new List<ActionExtendInfo>();
        private int _damageIndex;
        private int _extendIndex;
        /// <summary>
        /// Play sets this to the number of effects, and each effect's done event takes one off
        /// through EffectDone; IsDoing stays true while it is above zero.
        /// </summary>
        private int _runningEffectCount;
        /// <summary>
        /// Zero means no ready effect is shown. ShowReady detaches the old serial before it
        /// attaches a new one, so ready effects never pile up.
        /// </summary>
        private int _readyEffectSerial;
        protected Actor _owner;

        public bool IsDoing { get; private set; }

        protected ActionImpl(Actor owner, VAHeader readyEffectPath, VAHeader activateEffectPath, VAHeader hitEffectPath,
            IEnumerable<BaseHitInfo> hitInfos, IEnumerable<MissileInfo> missileInfos)
        {
            _owner = owner;
            _readyEffectPath = readyEffectPath;
            _activateEffectPath = activateEffectPath;
            _hitEffectPath = hitEffectPath;
            // A hit info that is a LaserInfo becomes a laser object; any other kind becomes a
            // follower of the owner's game object. Each one's done event goes to EffectDone.
            foreach (var hitInfo in hitInfos)
            {
                var laserInfo = hitInfo as LaserInfo;
                if (laserInfo != null)
                {
                    var laser = new GameObject("Laser").AddComponent<Projectile.Laser>();
                    laser.OnDone += EffectDone;
                    _lasers.Add(new KeyValuePair<Projectile.Laser, LaserInfo>(laser, laserInfo));
                    continue;
                }
                var follower = new OwnerFollowerWithBaseHitInfo(owner.gameObject, hitInfo.HitInterval, hitInfo.MaxHitCount, hitInfo.StartTime,
                    hitInfo.Offset, hitInfo.TotalProcessTime, hitInfo.EffectPath?.GetValue());
                follower.OnFinish += EffectDone;
                _followers.Add(follower);
            }
            foreach (var missileInfo in missileInfos)
            {
                var missile = new GameObject("Missile").AddComponent<PenetrationMissile>();
                missile.OnDone += EffectDone;
                _missiles.Add(new KeyValuePair<PenetrationMissile, MissileInfo>(missile, missileInfo));
            }
        }

        private void EffectDone()
        {
            _runningEffectCount--;
        }

        /// <summary>
        /// Rewinds both indexes so this shot's lists are walked from the start. Play reads
        /// _damageInfos, so calling Init first lets Play use this shot's first damage target.
        /// </summary>
        public void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
        {
            _owner = owner;
            _damageInfos = damageInfos;
            _extendInfos = extendInfos;
            _damageIndex = 0;
            _extendIndex = 0;
        }

        /// <summary>
        /// Shows the ready effect of the data while the action can be set off.
        /// </summary>
        protected void ShowReady(bool isShow)
        {
            EffectManager.Instance.Detach(_readyEffectSerial);
            _readyEffectSerial = isShow ? EffectManager.Instance.Attach(_owner.gameObject, _readyEffectPath?.GetValue()) : 0;
        }

        /// <summary>
        /// Sets the effects off toward the target, or the first one the damages name, or else ahead
        /// of the owner.
        /// </summary>
        protected void Play(ActorBase target)
        {
            // With Play(null) and damages whose first target is X, the effects aim at X. With no
            // target and no damages, they go along the owner's forward.
            if (target == null && _damageInfos.Count > 0)
            {
                target = _damageInfos[0].Target;
            }
            IsDoing = true;
            // The count is set before any effect starts, so a done event raised while an effect
            // starts comes off the right total.
            _runningEffectCount = _followers.Count + _lasers.Count + _missiles.Count;
            EffectManager.Instance.Attach(_owner.gameObject, _activateEffectPath?.GetValue());
            // A unit vector. Lasers turn to the point one unit ahead of the owner. Missiles head
            // to Distance along it, so Distance 5 aims at owner position + 5 × direction.
            var direction = target == null ? _owner.transform.forward : (target.transform.position - _owner.transform.position).normalized;
            foreach (var follower in _followers)
            {
                follower.SetTarget(target == null ? null : target.gameObject);
                follower.Follow(direction, false);
            }
            foreach (var laser in _lasers)
            {
                laser.Key.Init(_owner, laser.Value.EffectPath?.GetValue());
                laser.Key.RotateToTarget(_owner.transform.position + direction);
                laser.Key.Active(laser.Value.TotalProcessTime, laser.Value.Distance, laser.Value.Radius);
            }
            foreach (var missile in _missiles)
            {
                missile.Key.Init(_owner, missile.Value.EffectPath?.GetValue());
                missile.Key.Active(missile.Value.Distance, missile.Value.Radius, missile.Value.MoveParams[0].MoveSpeed,
                    _owner.transform.position + direction * missile.Value.Distance);
            }
        }

        public void UpdateAction(int frameCount)
        {
            if (!IsDoing)
            {
                return;
            }
            foreach (var follower in _followers)
            {
                // Followers advance by the fixed step on every call, whatever the frame count.
                follower.Update(Time.fixedDeltaTime);
            }
            // Each entry is applied once because the index only moves forward, and every entry
            // whose frame has come applies in the same call. With damage frames 3, 3 and 7 at
            // frameCount 5, two hits land, the index stops at 2, and the third waits for frame 7.
            // An entry also waits behind any earlier entry that has a later frame.
            for (; _damageIndex < _damageInfos.Count && _damageInfos[_damageIndex].Frame <= frameCount; _damageIndex++)
            {
                var info = _damageInfos[_damageIndex];
                _owner.Hit(info.Target, info.Damage, AttackType.Normal, _hitEffectPath?.GetValue());
            }
            for (; _extendIndex < _extendInfos.Count && _extendInfos[_extendIndex].Frame <= frameCount; _extendIndex++)
            {
                // Every follower takes the entry's target, and every laser turns to its position;
                // missiles keep their course.
                var info = _extendInfos[_extendIndex];
                foreach (var follower in _followers)
                {
                    follower.SetTarget(info.Target.gameObject);
                }
                foreach (var laser in _lasers)
                {
                    laser.Key.RotateToTarget(info.Position);
                }
            }
            // With no effects and empty lists, this goes false on the first update after Play.
            IsDoing = _runningEffectCount > 0 || _damageIndex < _damageInfos.Count || _extendIndex < _extendInfos.Count;
        }
    }
}
