/*
 * Response model carrying a cube grade result, numeric player info, an empty-cube count and a
 * periodic mission update.
 */
using System;
using Common;

namespace Net.WWW.Model
{
    [Serializable]
    public class MakeCubeResultModel : DefaultResponseModel
    {
        public global::Common.Types.ConsumeGrade Result;
        public NumericPlayerInfoModel NumericPlayerInfo;
        public int EmptyCubeCount;
        public PeriodicMissionModel PeriodicMission;
    }
}
