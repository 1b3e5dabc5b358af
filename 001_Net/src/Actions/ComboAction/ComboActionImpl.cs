/*
 * Feeds a combo action's data to ActionImpl by picking the hit infos and missile infos that match
 * its data type. Activate passes no target, so the effects aim at the first target in the server's
 * damage list. TurnStart drives the ready effect.
 */
using System.Collections.Generic;
using Common.StaticData.Action;
using Events;
using Data = Common.StaticData.ComboAction;

namespace Actions.ComboAction
{
    /// <summary>
    /// A monster's combo action, set off when a teammate's shot reaches it; its effects go toward
    /// the first enemy it hits.
    /// </summary>
    public class ComboActionImpl : ActionImpl, IComboAction
    {
        public ComboActionImpl(Actor owner, Data.ComboActionInfo info)
            : base(owner, info.ClientInfo.ReadyEffectPath, info.ClientInfo.ActivateEffectPath, info.ClientInfo.HitEffectPath,
                HitInfos(info), MissileInfos(info))
        {
        }

        public void Activate(Actor activator)
        {
            // Passing null makes Play take the first damage target, or the owner's forward when
            // there are no damages.
            Play(null);
            EventSystem.Instance.SendMessage(EventAttributeType.OnComboActionActivate, new EventParamType());
        }

        /// <summary>
        /// Ready while a teammate shoots.
        /// </summary>
        public void TurnStart(bool isActiveTeam, bool isActiveTurn)
        {
            // Shown on the shooter's teammates but not on the shooter. While the combo is sealed,
            // Actor passes isActiveTeam as false, which hides it.
            ShowReady(isActiveTeam && !isActiveTurn);
        }

        /// <summary>
        /// Types with a single info are wrapped in a one-element array. Missile types and unknown
        /// types give an empty array, so no followers or lasers are built for them.
        /// </summary>
        private static IEnumerable<BaseHitInfo> HitInfos(Data.ComboActionInfo info)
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
                case Data.NearLaser nearLaser:
                    return new BaseHitInfo[] { nearLaser.LaserInfo };
                default:
                    return new BaseHitInfo[0];
            }
        }

        /// <summary>
        /// Types without missiles give an empty array, so Play starts no missiles and counts none.
        /// </summary>
        private static IEnumerable<MissileInfo> MissileInfos(Data.ComboActionInfo info)
        {
            switch (info)
            {
                case Data.Missile missile:
                    return missile.MissileInfos;
                case Data.LockOnMissile lockOnMissile:
                    return lockOnMissile.MissileInfos;
                case Data.NearMissile nearMissile:
                    return nearMissile.MissileInfos;
                case Data.MultiLockOnMissile multiLockOnMissile:
                    return multiLockOnMissile.MissileInfos;
                default:
                    return new MissileInfo[0];
            }
        }
    }
}
