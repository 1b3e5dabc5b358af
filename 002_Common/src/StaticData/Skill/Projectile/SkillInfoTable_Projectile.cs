/*
 * Describes how a skill projectile moves, with an abstract base holding effect, timing and count
 * fields and two variants, Homing and Parabolic. XmlInclude and the MessagePack Union keys let
 * either variant round-trip through the base type, and keys 0 and 1 must stay fixed for data
 * already stored.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Types;
using Common.Logic;
using MessagePack;

namespace Common.StaticData.Skill.Projectile
{
    [XmlInclude(typeof(Parabolic))]
    [XmlInclude(typeof(Homing))]
    [XmlType("IProjectileMove")]
    [Union(1, typeof(Parabolic))]
    [Union(0, typeof(Homing))]
    public abstract class IProjectileMove
    {
        public VAHeader EffectPath;
        public float StartTime;
        public int Count;
        public float Interval;
    }

    public class Homing : IProjectileMove
    {
        public float Speed;
        public float RotateSpeed = 0.1f;
        [XmlElement("DeployDir")]
        public List<Vector3> DeployDirs;
        public bool IsStraight;
    }

    public class Parabolic : IProjectileMove
    {
        public VAHeader HitEffectPath;
        public float AirTime;
        public string HeightGraphPrefabPath;
    }
}
