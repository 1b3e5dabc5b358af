/*
 * Response model that brings the player's state together in one payload. It covers profile,
 * monsters, decks, daily rewards, battery, cubes, achievements, current and best arena points, and
 * missions. CompletedMissions maps an integer key to a bool flag.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Net.WWW.Model
{
    [Serializable]
    public class LoginInfoModel : DefaultResponseModel
    {
        public PlayerInfoModel PlayerInfo;
        public List<MonsterCapsuleModel> MonsterList;
        public List<DeckInfo> DeckList;
        public DailyRewardInfoModel DailyRewardInfo;
        public BatteryModel Battery;
        public EmptyCubeModel EmptyCube;
        public AchievementModel Achievement;
        public List<CubeModel> Cubes;
        public int ArenaPoint;
        public int BestArenaPoint;
        public Dictionary<int, bool> CompletedMissions;
        public List<PeriodicMissionModel> PeriodicMissions;
    }
}
