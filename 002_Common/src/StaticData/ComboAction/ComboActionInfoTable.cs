/*
 * Defines the combo action variants that XML tables select through their XmlType names, each
 * adding its own parameters from the action records. Each variant overrides HitCount to report how
 * many hits the action can deal. Most of them add up MaxHitCount values from their hit, splash or
 * laser entries, counting a missile or rush body as one extra hit, while a few return a fixed
 * number or a list count. HitCountUsingTooltip and CountUsingTooltip, where overridden, describe a
 * single entry and the number of entries. Renaming an XmlType name stops existing tables from
 * mapping to that subtype. Properties that read a single info object need that object present in
 * the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common.Logic;
using Common.StaticData.Action;
using Common.Types;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("Slash")]
    public class Slash : ComboActionInfo
    {
        /// <summary>
        /// Must be present in the data, because HitCount reads HitInfo.MaxHitCount directly.
        /// </summary>
        public DistanceHitInfo HitInfo;

        public override int HitCount
        {
            get { return HitInfo.MaxHitCount; }
        }
    }

    [Serializable]
    [XmlType("Bomb")]
    public class Bomb : ComboActionInfo
    {
        [XmlElement("SplashInfo")]
        public List<SplashInfo> SplashInfos = new List<SplashInfo>();

        public override int HitCount
        {
            // Sums every splash, so splashes with MaxHitCount 3 and 2 give 5, and an empty list
            // gives 0.
            get { return SplashInfos.Sum(info => info.MaxHitCount); }
        }

        public override int HitCountUsingTooltip
        {
            // Reads only the first splash, so the same 3-and-2 case gives 3, and an empty list
            // gives 0 without indexing.
            get { return SplashInfos.Count > 0 ? SplashInfos[0].MaxHitCount : 0; }
        }
    }

    [Serializable]
    [XmlType("Laser")]
    public class Laser : ComboActionInfo
    {
        [XmlElement("LaserInfo")]
        public List<LaserInfo> LaserInfos = new List<LaserInfo>();

        /// <summary>
        /// Follows the Bomb rule: HitCount sums every LaserInfo, and the tooltip value takes only
        /// the first entry, or 0 when the list is empty.
        /// </summary>
        public override int HitCount
        {
            get { return LaserInfos.Sum(info => info.MaxHitCount); }
        }

        public override int HitCountUsingTooltip
        {
            get { return LaserInfos.Count > 0 ? LaserInfos[0].MaxHitCount : 0; }
        }
    }

    [Serializable]
    [XmlType("LockOnLaser")]
    public class LockOnLaser : ComboActionInfo
    {
        public LaserInfo LaserInfo;

        public override int HitCount
        {
            get { return LaserInfo.MaxHitCount; }
        }
    }

    [Serializable]
    [XmlType("NearLaser")]
    public class NearLaser : ComboActionInfo
    {
        public LaserInfo LaserInfo;

        public override int HitCount
        {
            get { return LaserInfo.MaxHitCount; }
        }
    }

    [Serializable]
    [XmlType("Missile")]
    public class Missile : ComboActionInfo
    {
        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos = new List<MissileInfo>();

        public override int HitCount
        {
            // Each missile counts 1 plus the MaxHitCount of all its splashes, so missile A with
            // splashes of 2 and 3 and missile B with none give (1+5)+(1+0)=7.
            get { return MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount)); }
        }

        public override int HitCountUsingTooltip
        {
            get
            {
                // An empty list returns 0 before MissileInfos[0] is touched.
                if (MissileInfos.Count <= 0)
                    return 0;
                // Uses only the first missile and its first splash, so a splash of 2 gives 3, and
                // a first missile with no splashes gives 1.
                return MissileInfos[0].SplashInfos.Count > 0 ? MissileInfos[0].SplashInfos[0].MaxHitCount + 1 : 1;
            }
        }

        public override int CountUsingTooltip
        {
            get { return MissileInfos.Count; }
        }
    }

    [Serializable]
    [XmlType("LockOnMissile")]
    public class LockOnMissile : ComboActionInfo
    {
        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos = new List<MissileInfo>();

        public override int HitCount
        {
            // Counts exactly as Missile does: one per MissileInfo plus the MaxHitCount of all its
            // splashes.
            get { return MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount)); }
        }

        public override int HitCountUsingTooltip
        {
            get
            {
                if (MissileInfos.Count <= 0)
                    return 0;
                return MissileInfos[0].SplashInfos.Count > 0 ? MissileInfos[0].SplashInfos[0].MaxHitCount + 1 : 1;
            }
        }

        public override int CountUsingTooltip
        {
            get { return MissileInfos.Count; }
        }
    }
    [Serializable]
    [XmlType("MultiLockOnMissile")]
    public class MultiLockOnMissile : ComboActionInfo
    {
        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos = new List<MissileInfo>();
        public VAHeader LockOnEffectPath;

        public override int HitCount
        {
            get { return MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount)); }
        }

        public override int HitCountUsingTooltip
        {
            get
            {
                if (MissileInfos.Count <= 0)
                    return 0;
                return MissileInfos[0].SplashInfos.Count > 0 ? MissileInfos[0].SplashInfos[0].MaxHitCount + 1 : 1;
            }
        }

        public override int CountUsingTooltip
        {
            get { return MissileInfos.Count; }
        }
    }
    [Serializable]
    [XmlType("NearMissile")]
    public class NearMissile : ComboActionInfo
    {
        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos = new List<MissileInfo>();
        public bool IsHoming = false;

        public override int HitCount
        {
            get { return MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount)); }
        }

        public override int HitCountUsingTooltip
        {
            get
            {
                if (MissileInfos.Count <= 0)
                    return 0;
                return MissileInfos[0].SplashInfos.Count > 0 ? MissileInfos[0].SplashInfos[0].MaxHitCount + 1 : 1;
            }
        }

        public override int CountUsingTooltip
        {
            get { return MissileInfos.Count; }
        }
    }

    [Serializable]
    [XmlType("HomingMissile")]
    public class HomingMissile : ComboActionInfo
    {
        [XmlElement("CurvedMissileInfo")]
        public List<CurvedMissileInfo> CurvedMissileInfos = new List<CurvedMissileInfo>();

        public float OffsetRandomtRate;

        public override int HitCount
        {
            // Each curved missile counts as a single hit, so three CurvedMissileInfos give 3;
            // CurvedMissileInfo has no splash list to add.
            get { return CurvedMissileInfos.Count; }
        }

        public override int HitCountUsingTooltip
        {
            // Always 1, whatever the list holds.
            get { return 1; }
        }

        public override int CountUsingTooltip
        {
            get { return CurvedMissileInfos.Count; }
        }
    }
    
    [Serializable]
    [XmlType("ChainSlash")]
    public class ChainSlash : ComboActionInfo ,IPercentDamagable
    {
        public DistanceHitInfo HitInfo;
        public OffsetInfo Offset = new OffsetInfo();
        public int MaxChainCount;
        public float PercentDamageForActor = 0;
        public float PercentDamageForSummoner = 0;
        
        public override int HitCount
        {
            // Multiplies chains by hits per chain, so MaxChainCount 4 and HitInfo.MaxHitCount 2
            // give 8, while the tooltip value gives 2.
            get { return MaxChainCount * HitInfo.MaxHitCount; }
        }

        public override int HitCountUsingTooltip
        {
            get { return HitInfo.MaxHitCount; }
        }

        /// <summary>
        /// Both IPercentDamagable getters return the configured fields unchanged, and those fields
        /// are 0 when the XML omits them.
        /// </summary>
        public float GetPercentDamageForActor()
        {
            return PercentDamageForActor;
        }

        public float GetPercentDamageForSummoner()
        {
            return PercentDamageForSummoner;
        }
    }

    [Serializable]
    [XmlType("Grab")]
    public class Grab : ComboActionInfo
    {
        public float ThrowSpeed;
        public float PullingSpeed;
        public int ShieldAliveTurn;
        public Vector3 Offset;

        public override int HitCount
        {
            get { return 0; }
        }

        public override int HitCountUsingTooltip
        {
            get { return 1; }
        }
    }
    
    [Serializable]
    [XmlType("SlingMissile")]
    public class SlingMissile : ComboActionInfo
    {
        public float Speed;
        public bool DestroyWhenHit;
        public VAHeader EffectPath;
        public VAHeader StrongEffectPath;
        public OffsetInfo Offset = new OffsetInfo();

        public override int HitCount
        {
            // A fixed 50 that does not depend on Speed, DestroyWhenHit or any other field.
            get { return 50; }
        }
        public override int HitCountUsingTooltip
        {
            get { return 1; }
        }
    }

    [Serializable]
    [XmlType("Rush")]
    public class Rush : ComboActionInfo
    {
        public RushInfo RushInfo;

        public override int HitCount
        {
            // Counts 1 plus the rush's splash hits, so a splash MaxHitCount of 2 gives 3. RushInfo
            // must be present, but its SplashInfo starts as a new instance with MaxHitCount 0,
            // which gives 1.
            get { return 1 + RushInfo.SplashInfo.MaxHitCount; }
        }
    }

    [Serializable]
    [XmlType("LockOnRush")]
    public class LockOnRush : ComboActionInfo
    {
        public RushInfo RushInfo;

        public override int HitCount
        {
            get { return 1 + RushInfo.SplashInfo.MaxHitCount; }
        }
    }
    
    [Serializable]
    [XmlType("NearRush")]
    public class NearRush : ComboActionInfo
    {
        public RushInfo RushInfo;

        public override int HitCount
        {
            get { return 1 + RushInfo.SplashInfo.MaxHitCount; }
        }
    }

    [Serializable]
    [XmlType("LockOnSummonMinion")]
    public class LockOnSummonMinion : ComboActionInfo
    {
        public int AliveTurn;
        [XmlElement("SummonInfo")]
        public List<SummonMinionInfo> SummonInfos;
        public string ThrowMinionCurveId;
        public float ThrowTime;

        /// <summary>
        /// Reports no hits; the summon is described by SummonInfos, AliveTurn and the throw fields
        /// instead.
        /// </summary>
        public override int HitCount
        {
            get { return 0; }
        }
    }
    
    [Serializable]
    [XmlType("Acceleration")]
    public class Acceleration : ComboActionInfo
    {
        public VAHeader TargetBodyEffect;

        public override int HitCount
        {
            get { return 0; }
        }
    }
}
