using Common.StaticData.Condition;
using Common.StaticData.Mission;
using Events;

namespace Mission.Conditions
{
    /// <summary>
    /// Reached once the local player's monsters have activated combo actions Count times in their
    /// turns.
    /// </summary>
    public class ActivateNComboAction : AbstractCondition
    {
        private int _activated;

        public ActivateNComboAction(ConditionInfo info)
        {
            Count = GetParam(info, ConditionParamType.Count);
        }

        public int Count { get; private set; }

        [Event(EventAttributeType.OnComboActionActivate)]
        public void OnComboActionActivate(EventParamType param)
        {
            if (IsOurTurn() && ++_activated >= Count)
            {
                Flag = true;
            }
        }
    }
}
