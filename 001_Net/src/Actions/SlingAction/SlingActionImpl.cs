/*
 * Feeds a sling action's data to ActionImpl like the combo action does, but Activate aims the
 * effects at the struck enemy. A body effect on the owner lasts from Activate until Arrived.
 */
using System.Collections.Generic;
using Common.StaticData.Action;
using Events;
using Effect;
using Data = Common.StaticData.SlingAction;

namespace Actions.SlingAction
{
    /// <summary>
    /// The shooter's own action, set off on the enemy its shot strikes; its body effect lasts until
    /// the shooter stops.
    /// </summary>
    public class SlingActionImpl : ActionImpl, ISlingAction
    {
        private readonly Data.SlingActionInfo _info;
        /// <summary>
        /// Zero means no body effect is attached.
        /// </summary>
        private int _bodyEffectSerial;

        public SlingActionImpl(Actor owner, Data.SlingActionInfo info)
            : base(owner, info.ClientInfo.ReadyEffectPath, info.ClientInfo.ActivateEffectPath, info.ClientInfo.HitEffectPath,
                HitInfos(info), MissileInfos(info))
        {
            _info = info;
        }

        public void Activate(ActorBase target)
        {
            Play(target);
            EventSystem.Instance.SendMessage(EventAttributeType.OnSlingActionActivate, new EventParamType());
            // Detaching first means a second Activate before Arrived leaves only one body effect.
            EffectManager.Instance.Detach(_bodyEffectSerial);
            _bodyEffectSerial = EffectManager.Instance.Attach(_owner.gameObject, _info.ClientInfo.BodyEffectPath?.GetValue());
        }

        public void Arrived()
        {
            EffectManager.Instance.Detach(_bodyEffectSerial);
            _bodyEffectSerial = 0;
        }

        /// <summary>
        /// Ready while its owner shoots.
        /// </summary>
        public void TurnStart(bool isActiveTeam, bool isActiveTurn)
        {
            // Shown only on the shooter's own turn, whichever team holds it.
            ShowReady(isActiveTurn);
        }

        /// <summary>
        /// Unlike the combo mapping, PushArea gives hit infos here, and there are no near or
        /// lock-on missile types.
        /// </summary>
        private static IEnumerable<BaseHitInfo> HitInfos(Data.SlingActionInfo info)
        {
            switch (info)
            {
                case Data.Slash slash:
                    return new BaseHitInfo[] { slash.HitInfo };
                case Data.ChainSlash chainSlash:
                    return new BaseHitInfo[] { chainSlash.HitInfo };
                case Data.Bomb bomb:
                    return bomb.SplashInfos;
                case Data.Laser laser:
                    return laser.LaserInfos;
                case Data.LockOnLaser lockOnLaser:
                    return new BaseHitInfo[] { lockOnLaser.LaserInfo };
                case Data.PushArea pushArea:
                    return pushArea.PushAreaInfos;
                default:
                    return new BaseHitInfo[0];
            }
        }

        private static IEnumerable<MissileInfo> MissileInfos(Data.SlingActionInfo info)
        {
            var missile = info as Data.Missile;
            // Only the Missile type carries missile infos. The cast gives both branches of the
            // conditional one type.
            return missile == null ? new MissileInfo[0] : (IEnumerable<MissileInfo>)missile.MissileInfos;
        }
    }
}
