using Common.StaticInfo;

namespace UI2
{
    public static class StageSelector
    {
        /// <summary>
        /// The stage that single arenas and AI matches are played on.
        /// </summary>
        public static string GetStageIdInSingleArena()
        {
            return StaticInfoManager.Instance.StageInfo.SingleArenaStageId;
        }
    }
}

// Named by a using of AIMatchPopup.
namespace UI2.Stages
{
}
