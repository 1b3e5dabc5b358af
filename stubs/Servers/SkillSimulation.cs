// Part of the game server stand-in: the results of a summoner's skill, worked out from what its
// owner's shot struck or from the target picked for an instant skill, as the client's skills play them.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using Vec = System.Numerics.Vector2;

namespace Servers
{
    public static class SkillSimulation
    {
        /// <summary>
        /// The results of a skill whose owner struck the given targets at their frames (an instant
        /// skill strikes its pick at frame 0) and stopped at the stop frame. BoomShot explodes on the
        /// first struck, or the owner, hitting the enemies in its radius after its cast; Betray
        /// takes the first struck; ChainFireBall sends a fireball at each of the enemies nearest the
        /// first struck, or the owner, as many as it has; ChainLightning hops from the first struck
        /// to the nearest enemy in its radius not yet struck, as many times as it hits; ChangeSize
        /// hits each struck enemy once more. Damage comes from the skill's level table and off the
        /// targets' hp at once. Null for a skill of another kind, which the stand-in does not play.
        /// </summary>
        public static List<SkillResultInfo> Run(SkillInfo info, List<Body> bodies, Body owner, List<(int Frame, Body Target)> strikes, int stopFrame)
        {
            var results = new List<SkillResultInfo>();
            var (frame, target) = strikes.Count > 0 ? strikes[0] : (stopFrame, null);
            var enemies = bodies.Where(b => b.Team != owner.Team && !b.IsDead).ToList();
            switch (info)
            {
                case BoomShot boomShot:
                    target ??= owner;
                    Add(results, SkillResultParameterType.SkillActive, frame, target, "");
                    var explosion = frame + (int)Math.Round((boomShot.ShotAction.SkillAtk_Animation_DelayTime + boomShot.ShotAction.SkillAtk_StartTime)
                        / UnityEngine.Time.fixedDeltaTime);
                    foreach (var enemy in enemies.Where(b => Vec.Distance(b.Position, target.Position) < boomShot.Radius + b.Radius))
                    {
                        Damage(results, info, SkillResultParameterType.Damage, explosion, enemy);
                    }
                    break;
                case Betray when target != null:
                    Add(results, SkillResultParameterType.SkillActive, frame, target, "");
                    break;
                case ChainFireBall chainFireBall:
                    Add(results, SkillResultParameterType.Frame, frame, null, "");
                    var center = (target ?? owner).Position;
                    foreach (var enemy in enemies.OrderBy(b => Vec.Distance(b.Position, center)).Take(chainFireBall.ActiveMoveObject.Count))
                    {
                        Add(results, SkillResultParameterType.Marking, frame, enemy, "");
                        Damage(results, info, SkillResultParameterType.CreateMoveObject, frame, enemy);
                    }
                    break;
                case ChainLightning chainLightning when target != null:
                    Add(results, SkillResultParameterType.Frame, frame, target, "");
                    Add(results, SkillResultParameterType.LateFrame, frame, target, "");
                    var hop = target;
                    for (var count = 0; hop != null && count < chainLightning.MaxHitCount; count++)
                    {
                        var from = hop;
                        enemies.Remove(from);
                        Damage(results, info, SkillResultParameterType.CreateMoveObject, frame, from);
                        hop = enemies.Where(b => Vec.Distance(b.Position, from.Position) < chainLightning.Radius)
                            .OrderBy(b => Vec.Distance(b.Position, from.Position)).FirstOrDefault();
                    }
                    break;
                case ChangeSize:
                    foreach (var strike in strikes.GroupBy(s => s.Target).Select(g => g.First()))
                    {
                        Damage(results, info, SkillResultParameterType.Damage, strike.Frame, strike.Target);
                    }
                    break;
                default:
                    return null;
            }
            return results;
        }

        private static void Damage(List<SkillResultInfo> results, SkillInfo info, SkillResultParameterType key, int frame, Body target)
        {
            var table = StaticInfoManager.Instance.SkillTable.Get(new SkillKeyType(info.Id, 1, SkillParamType.Damage));
            var damage = (int)(target.IsSummoner ? table.SummonerValue : table.MonsterValue);
            ShotSimulation.Wound(target, damage);
            Add(results, key, frame, target, damage.ToString());
        }

        private static void Add(List<SkillResultInfo> results, SkillResultParameterType key, int frame, Body target, string value)
        {
            results.Add(new SkillResultInfo { FrameCount = frame, HitSerial = target?.Serial ?? 0, Key = (int)key, Value = value });
        }
    }
}
