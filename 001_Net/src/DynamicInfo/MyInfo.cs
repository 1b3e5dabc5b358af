using Common.Types;
using Net.WWW.Model;
using Utility;

namespace DynamicInfo
{
    /// <summary>
    /// The local player: identity, the match being entered and the side played in it.
    /// </summary>
    public class MyInfo : SingletonMonoBehaviour<MyInfo>
    {
        public enum ReconnectStateInfo
        {
            None,
            Reconnect,
            NoNeedReconnect
        }

        public long Pid { get; set; }
        public PlayerInfoModel Playerinfo { get; set; }
        public ArenaMatchType MatchType { get; set; }
        /// <summary>
        /// The lobby's match for a Reserved match type, used once by the next authentication.
        /// </summary>
        public MatchingResult NormalMatchInfo { get; set; }
        public int SelectedMissionId { get; set; }
        public int LastClearedTutorialArena { get; set; }
        public ReconnectStateInfo CheckReconnect { get; set; }
        /// <summary>
        /// Set when the lobby answered that it is under maintenance.
        /// </summary>
        public bool CheckingServer { get; set; }
        public Dratavex.Network.Protocol.TeamType Team { get; set; }

        /// <summary>
        /// A mission-based arena against the computer.
        /// </summary>
        public bool IsSingleMission
        {
            get
            {
                return MatchType == ArenaMatchType.ArenaAI || MatchType == ArenaMatchType.AIMatchSingle
                    || MatchType == ArenaMatchType.ArenaMissionSingle;
            }
        }

        /// <summary>
        /// No other player takes part: a mission, or a single match where one player plays both sides.
        /// </summary>
        public bool IsSinglePlay
        {
            get { return IsSingleMission || (MatchType & (ArenaMatchType.Single | ArenaMatchType.SingleRanking | ArenaMatchType.Easy2)) != 0; }
        }

        public bool IsOurTeam(Dratavex.Network.Protocol.TeamType team)
        {
            return Team == team;
        }

        public bool IsOurTeam(TeamType team)
        {
            return (int)Team == (int)team;
        }

        public bool IsOurTeam(ActorBase actor)
        {
            return actor != null && IsOurTeam(actor.Team);
        }
    }
}
