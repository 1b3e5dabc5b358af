/*
 * Carries each team's type, nickname, summoner id and arena points, plus a Skip flag. Swap
 * exchanges only the two TeamInfo references and leaves each TeamInfo unchanged, so the same
 * object moves from MyUserInfo to EnemyUserInfo and the reverse.
 */
using Dratavex.Network.Protocol;

namespace Events
{
    /// <summary>
    /// Both sides of the match for the intro, the local player's as MyUserInfo.
    /// </summary>
    public class OnArenaMatchResultParam : EventParamType
    {
        public TeamInfo MyUserInfo;
        public TeamInfo EnemyUserInfo;
        public bool Skip;

        public void Swap()
        {
            var my = MyUserInfo;
            MyUserInfo = EnemyUserInfo;
            EnemyUserInfo = my;
        }

        public class TeamInfo
        {
            public TeamType Team;
            public string NickName;
            public int SummonerId;
            public int ArenaPoint;

            public TeamInfo(TeamType team, string nickName, int summonerId, int arenaPoint)
            {
                Team = team;
                NickName = nickName;
                SummonerId = summonerId;
                ArenaPoint = arenaPoint;
            }
        }
    }
}
