using Common.StaticData.Condition;
using Common.StaticData.Mission;
using Events;

namespace Mission.Conditions
{
    /// <summary>
    /// Reached once the other team's actors of the design data's TargetId have lost TargetDamage hp
    /// in all.
    /// </summary>
    public class GiveNDamageToTarget : AbstractCondition
    {
        private int _damage;

        public GiveNDamageToTarget(ConditionInfo info)
        {
            TargetId = GetParam(info, ConditionParamType.TargetId);
            TargetDamage = GetParam(info, ConditionParamType.TargetDamage);
        }

        public int TargetId { get; private set; }

        public int TargetDamage { get; private set; }

        [Event(EventAttributeType.OnChangeActorHp)]
        public void OnChangeActorHp(OnChangeActorHpParam param)
        {
            var actor = GetActor(param.Serial);
            if (param.Delta < 0 && IsEnemy(actor) && actor.Id == TargetId && (_damage -= param.Delta) >= TargetDamage)
            {
                Flag = true;
            }
        }
    }
}
