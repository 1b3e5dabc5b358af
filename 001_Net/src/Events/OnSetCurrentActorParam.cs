/*
 * Names the team and serial of the newly current actor and carries the AutoSetting flag. Its
 * TeamType comes from Common.Types, not the network protocol's.
 */
using Common.Types;

namespace Events
{
    public class OnSetCurrentActorParam : EventParamType
    {
        public TeamType Team;
        public int Serial;
        public bool AutoSetting;

        public OnSetCurrentActorParam(TeamType team, int serial, bool autoSetting)
        {
            Team = team;
            Serial = serial;
            AutoSetting = autoSetting;
        }
    }
}
