/*
 * Declares the serializable parameter records that combo actions read for hits, splashes, lasers,
 * missiles, rushes, pushes, summons and offsets. The types hold only data and are composed rather
 * than linked by logic. SplashInfo, LaserInfo, DistanceHitInfo and PushAreaInfo extend BaseHitInfo
 * with a shape and a PushInfo. MissileInfo and ParabolicMissileInfo embed SplashInfo entries, and
 * RushInfo carries one. Lists marked with XmlElement are written as repeated sibling elements with
 * no wrapper. XmlSerializer builds each object with its parameterless constructor before filling
 * fields, so a field with an initializer keeps that value when the XML leaves it out.
 */
using System;
using Common.Logic;
using Common.Types;

namespace Common.StaticData.Action
{
    [Serializable]
    public class BaseHitInfo
    {
        public ActionTableType TableType;
        public DamageType DamageType = DamageType.None;
        public float HitInterval;
        /// <summary>
        /// The combo action HitCount properties sum this value, so a splash with 3 here adds 3 to a
        /// Bomb's total.
        /// </summary>
        public int MaxHitCount;
        public float StartTime;
        public float TotalProcessTime;
        /// <summary>
        /// Created up front so reading Offset.X, Y or Z gives zeros rather than a null reference
        /// when the XML has no Offset element.
        /// </summary>
        public OffsetInfo Offset = new OffsetInfo();
        public VAHeader EffectPath;
        public VAHeader StrongEffectPath;
    }

    [Serializable]
    public class MoveParamInfo
    {
        public float StartTime;
        public float MoveSpeed;
    }

    [Serializable]
    public class PushInfo
    {
        /// <summary>
        /// Speed and Damping are written as attributes of the PushInfo element rather than as child
        /// elements.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public float Speed;
        [System.Xml.Serialization.XmlAttribute]
        public float Damping;
    }

    [Serializable]
    public class CurvedMissileInfo
    {
        public DamageType DamageType;
        public float StartTime;
        /// <summary>
        /// Each entry is a separate MoveParam element placed directly inside this missile; the list
        /// starts empty, so a missile with no MoveParam elements has zero entries rather than null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("MoveParam")]
        public System.Collections.Generic.List<MoveParamInfo> MoveParams =
            new System.Collections.Generic.List<MoveParamInfo>();
        public float HomingStartTime;
        public float HitTime;
        public float RotateSpeed;
        public Vector2 ShotDirection;
        public bool IsRandomDirection;
        public bool IsRotateModel = true;
        public VAHeader EffectPath;
        public VAHeader StrongEffectPath;
        public VAHeader MoveStartEffectPath;
    }


    [Serializable]
    public class ParabolicMissileInfo
    {
        [Serializable]
        public class HeightInfo
        {
            public float Distance;
            public float ArriveTime;
            public string HeightGraphPrefabPath;
        }

        public ActionTableType TableType;
        public DamageType DamageType;
        public float StartTime;
        /// <summary>
        /// Unlike the other lists here, HeightInfos has no initializer, so it holds only what the
        /// XML supplies.
        /// </summary>
        [System.Xml.Serialization.XmlElement("HeightInfo")]
        public System.Collections.Generic.List<HeightInfo> HeightInfos;
        public SplashInfo SplashInfo;
        public VAHeader EffectPath;
        public VAHeader StrongEffectPath;
    }

    [Serializable]
    public class SplashInfo : BaseHitInfo
    {
        public float Radius;

        public PushInfo PushInfo = new PushInfo();
    }

    [Serializable]
    public class LaserInfo : BaseHitInfo
    {
        public float Radius;
        public float Distance;
        public Vector2 WorldDirection;

        public PushInfo PushInfo = new PushInfo();
    }

    [Serializable]
    public class DistanceHitInfo : BaseHitInfo
    {
        public float Distance;

        public PushInfo PushInfo = new PushInfo();
    }

    [System.Serializable]
    public class MissileInfo
    {
        public ActionTableType TableType;
        public DamageType DamageType;
        public OffsetInfo DirectionInfo;
        public float HitInterval;
        public float Radius;
        public float Distance;
        public float StartTime;
        public float ActivateTime;

        [System.Xml.Serialization.XmlElement("SplashInfo")]
        public System.Collections.Generic.List<SplashInfo> SplashInfos =
            new System.Collections.Generic.List<SplashInfo>();
        public OffsetInfo Offset = new OffsetInfo();
        public VAHeader EffectPath;
        public VAHeader StrongEffectPath;
        public int MaxPenetrateCount = 1;

        [System.Xml.Serialization.XmlElement("MoveParam")]
        public System.Collections.Generic.List<MoveParamInfo> MoveParams =
            new System.Collections.Generic.List<MoveParamInfo>();
    }

    [Serializable]
    public class ActionRotateInfo
    {
        public ActionRotateType Type;
        public float Time;
    }

    [Serializable]
    public class RushInfo
    {
        /// <summary>
        /// Rush actions count one hit plus SplashInfo.MaxHitCount, and SplashInfo and PushInfo are
        /// created up front so that count works even when the XML omits them.
        /// </summary>
        public int SealComboActionTurn;

        [System.Xml.Serialization.XmlElement("MoveParam")]
        public System.Collections.Generic.List<MoveParamInfo> MoveParams =
            new System.Collections.Generic.List<MoveParamInfo>();

        [System.Xml.Serialization.XmlElement("RushMoveParam")]
        public System.Collections.Generic.List<MoveParamInfo> RushMoveParams =
            new System.Collections.Generic.List<MoveParamInfo>();

        public PushInfo PushInfo = new PushInfo();
        public SplashInfo SplashInfo = new SplashInfo();

        public VAHeader RushTrailEffectPath;
        public VAHeader StrongRushTrailEffectPath;
        public VAHeader RushHitWallEffectPath;
        public VAHeader StrongRushHitWallEffectPath;
    }

    [Serializable]
    public class SummonMinionInfo
    {
        public int Id;
        public OffsetInfo Offset = new OffsetInfo();
    }

    [Serializable]
    public class OffsetInfo
    {
        public OffsetType Type;
        public float X;
        public float Y;
        public float Z;
    }

    [Serializable]
    public class PushAreaInfo : BaseHitInfo
    {
        public float Radius;
        public float Distance;
        [System.Xml.Serialization.XmlElement("MoveParam")]
        public System.Collections.Generic.List<MoveParamInfo> MoveParams =
            new System.Collections.Generic.List<MoveParamInfo>();
        public PushInfo PushInfo = new PushInfo();
    }
}
