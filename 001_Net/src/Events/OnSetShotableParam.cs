/*
 * Holds one int-to-int dictionary of remaining turns per team. The constructor stores both
 * references, so any later change the sender makes is visible to receivers.
 */
using System.Collections.Generic;

namespace Events
{
    public class OnSetShotableParam : EventParamType
    {
        public Dictionary<int, int> BlackTeamRemainTurns;
        public Dictionary<int, int> WhiteTeamRemainTurns;

        public OnSetShotableParam(Dictionary<int, int> blackTeamRemainTurns, Dictionary<int, int> whiteTeamRemainTurns)
        {
            BlackTeamRemainTurns = blackTeamRemainTurns;
            WhiteTeamRemainTurns = whiteTeamRemainTurns;
        }
    }
}
