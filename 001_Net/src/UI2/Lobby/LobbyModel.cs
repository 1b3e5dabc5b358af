using System.Collections.Generic;
using Net.WWW.Model;

namespace UI2.Lobby
{
    /// <summary>
    /// What the lobby screens show of the player, as the lobby server last reported it.
    /// </summary>
    public class LobbyModel
    {
        public static LobbyModel Instance { get; } = new LobbyModel();

        public int ArenaPoint { get; set; }
        public int BestArenaPoint { get; set; }
        public NumericPlayerInfoModel NumericPlayerInfo { get; set; }
        public BatteryModel Battery { get; set; }
        public EmptyCubeModel EmptyCube { get; set; }
        public AchievementModel Achievement { get; set; }
        /// <summary>
        /// Made cubes not yet opened, the oldest first.
        /// </summary>
        public List<CubeModel> Cubes { get; set; }
        public List<MonsterCapsuleModel> MonsterList { get; set; }
        /// <summary>
        /// Cleared mission ids, the value telling whether the reward was taken.
        /// </summary>
        public Dictionary<int, bool> MissionClearList { get; set; }
        public bool IsCraftCube { get; set; }
        /// <summary>
        /// Set on entering an arena, so the lobby knows it is shown again after a match.
        /// </summary>
        public bool IsReturnLobby { get; set; }
    }
}
