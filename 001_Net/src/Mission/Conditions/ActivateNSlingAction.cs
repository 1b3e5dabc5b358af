using Common.StaticData.Condition;
using Common.StaticData.Mission;
using Events;

namespace Mission.Conditions
{
    /// <summary>
    /// Reached once the local player's monsters have activated sling actions Count times in their
    /// turns.
    /// </summary>
    public class ActivateNSlingAction : AbstractCondition
    {
        private int _activated;

        public ActivateNSlingAction(ConditionInfo info)
        {
            Count = GetParam(info, ConditionParamType.Count);
        }

        public int Count { get; private set; }

        [Event(EventAttributeType.OnSlingActionActivate)]
        public void OnSlingActionActivate(EventParamType param)
        {
            if (IsOurTurn() && ++_activated >= Count)
            {
                Flag = true;
            }
        }
    }
}
