using Common.StaticData.Condition;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;

namespace Mission.Conditions
{
    /// <summary>
    /// Fails the step once the local player's team has played TurnCount turns in it.
    /// </summary>
    public class ClearInNTurnOrReset : AbstractCondition
    {
        private int _turns;

        public ClearInNTurnOrReset(ConditionInfo info)
        {
            TurnCount = GetParam(info, ConditionParamType.TurnCount);
        }

        public int TurnCount { get; private set; }

        public override ConditionType Type
        {
            get { return ConditionType.OnlyFail; }
        }

        public override void TurnEnd(TeamType turn)
        {
            if (MyInfo.Instance.IsOurTeam(turn) && ++_turns >= TurnCount)
            {
                Flag = true;
            }
        }
    }
}
