/*
 * Adds up hp lost by the other team's actors from hp-change events and raises the flag once the
 * total reaches TargetDamage.
 */
using Common.StaticData.Condition;
using Common.StaticData.Mission;
using Events;

namespace Mission.Conditions
{
    /// <summary>
    /// Reached once the other team's actors have lost TargetDamage hp in all.
    /// </summary>
    public class GiveNDamage : AbstractCondition
    {
        private int _damage;

        public GiveNDamage(ConditionInfo info)
        {
            TargetDamage = GetParam(info, ConditionParamType.TargetDamage);
        }

        public int TargetDamage { get; private set; }

        [Event(EventAttributeType.OnChangeActorHp)]
        public void OnChangeActorHp(OnChangeActorHpParam param)
        {
            // Delta is negative for a loss, so subtracting it adds: losses of 30 and 25 against 50
            // make 55 and flag; gains are skipped.
            if (param.Delta < 0 && IsEnemy(GetActor(param.Serial)) && (_damage -= param.Delta) >= TargetDamage)
            {
                Flag = true;
            }
        }
    }
}
