using Common.StaticData.Condition;
using Common.StaticData.Mission;
using Events;

namespace Mission.Conditions
{
    /// <summary>
    /// Reached once the skill of the design data's SkillId has struck actors of the other team
    /// HitCount times.
    /// </summary>
    public class HitNTargetsBySkill : AbstractCondition
    {
        private int _hits;

        public HitNTargetsBySkill(ConditionInfo info)
        {
            SkillId = GetParam(info, ConditionParamType.SkillId);
            HitCount = GetParam(info, ConditionParamType.HitCount);
        }

        public int SkillId { get; private set; }

        public int HitCount { get; private set; }

        [Event(EventAttributeType.OnSkillAttack)]
        public void OnSkillAttack(OnSkillAttackParam param)
        {
            if (param.SkillId == SkillId && IsEnemy(GetActor(param.Serial)) && ++_hits >= HitCount)
            {
                Flag = true;
            }
        }
    }
}
