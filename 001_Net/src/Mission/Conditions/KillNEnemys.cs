/*
 * Counts deaths of the other team's actors from death events and raises the flag once the count
 * reaches KillCount.
 */
using Common.StaticData.Condition;
using Common.StaticData.Mission;
using Events;

namespace Mission.Conditions
{
    /// <summary>
    /// Reached once KillCount actors of the other team have died.
    /// </summary>
    public class KillNEnemys : AbstractCondition
    {
        private int _killed;

        public KillNEnemys(ConditionInfo info)
        {
            KillCount = GetParam(info, ConditionParamType.KillCount);
        }

        public int KillCount { get; private set; }

        [Event(EventAttributeType.OnDead)]
        public void OnDead(OnDeadParam param)
        {
            // A serial with no actor counts as no enemy, so that death adds nothing.
            if (IsEnemy(GetActor(param.Serial)) && ++_killed >= KillCount)
            {
                Flag = true;
            }
        }
    }
}
