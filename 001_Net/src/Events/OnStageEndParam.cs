/*
 * Carries the winning team, typed with the network protocol's TeamType.
 */
using Dratavex.Network.Protocol;

namespace Events
{
    public class OnStageEndParam : EventParamType
    {
        public TeamType WonTeam;
    }
}
