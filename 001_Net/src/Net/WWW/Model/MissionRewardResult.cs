/*
 * Mission models. CompletedMissionModel pairs a mission id with a rewarded flag, and
 * RewardCubeModel describes cubes by grade, level and count. RewardMissionModel lists mission ids
 * with the numeric player info, cube and elo results. Its EmptyCube and Battery fields stay -1
 * when the response omits them.
 */
using Common;
using System;
using System.Collections.Generic;

namespace Net.WWW.Model
{
    [Serializable]
    public class CompletedMissionModel
    {
        public int numMissionId;
        public bool bitIsRewarded;
    }

    [Serializable]
    public class RewardCubeModel
    {
        public global::Common.Types.ConsumeGrade grade;
        public int level;
        public int count;
    }
    
    [Serializable]
    public class RewardMissionModel : DefaultResponseModel
    {
        public List<int> Ids;
        public NumericPlayerInfoModel NumericPlayerInfo;
        public List<RewardCubeModel> Cubes;
        public int Elo;
        public int EmptyCube = -1;
        public int Battery = -1;
        public PeriodicMissionModel PeriodicMission;
    }
}
