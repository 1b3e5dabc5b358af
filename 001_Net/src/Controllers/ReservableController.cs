/*
 * Small records for frame-scheduled actions. The extend and damage entries carry a frame, an index
 * and a target. SkillDamageInfo pairs a hit actor with a frame and fractional damage. ToString
 * prints only index and frame.
 */
using Common.StaticInfo;
using Common.StaticData;
using UnityEngine;
using Skill;
using Common.Types;
using Utility;

namespace Controllers
{
    public struct ActionExtendInfo
    {
        public int Frame;
        public int Index;
        public ActorBase Target;
        public Vector3 Position;

        public override string ToString()
        {
            return $"Index : {this.Index} Frame : {this.Frame}";
        }
    }

    public struct ActionDamageInfo
    {
        public int Frame;
        public int Index;
        public ActorBase Target;
        public int Damage;

        public override string ToString()
        {
            return $"Index : {this.Index} Frame : {this.Frame}";
        }
    }

    public class SkillDamageInfo
    {
        public ActorBase HitActor; 
        public int FrameCount;
        public float Damage;
    }
}
