/*
 * Response model listing monster capsule rewards plus gem, gold and elixir amounts.
 */
using System.Collections.Generic;

namespace Net.WWW.Model
{
    public class OrbRewardInfoModel : DefaultResponseModel
    {
        public List<MonsterCapsuleModel> RewardList;
        public int Gem;
        public int Gold;
        public int Elixir;
    }
}
