/*
 * Response model describing a cube by type, ids, grade and level, with the monster capsule entries
 * listed in RewardList.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Net.WWW.Model
{
    [Serializable]
    public class OpenCubeResultModel : DefaultResponseModel
    {
        public global::Common.Types.CubeType Type;
        public int CubeId;
        public int DisplayId;
        public global::Common.Types.ConsumeGrade Grade;
        public int Level;
        public List<MonsterCapsuleModel> RewardList;
    }
}
