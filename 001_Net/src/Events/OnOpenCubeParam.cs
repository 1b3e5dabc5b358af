using System.Collections.Generic;
using Net.WWW.Model;
using Types;

namespace Events
{
    public class OnOpenCubeParam : EventParamType
    {
        public LobbyErrors ErrorCode;
        /// <summary>
        /// Monsters the cube granted, when ErrorCode is Success.
        /// </summary>
        public List<MonsterCapsuleModel> RewardList;
    }
}
