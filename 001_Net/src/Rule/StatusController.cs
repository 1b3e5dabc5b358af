using Common.StaticData;
using Common.StaticInfo;

namespace Rule
{
    /// <summary>
    /// Status from the level tables of the design data.
    /// </summary>
    public class StatusController : IStatusController
    {
        public float GetMaxHp(Actor actor)
        {
            return StaticInfoManager.Instance.ActorTable[new IntegerKeyType(actor.Id, actor.Level)].Hp;
        }

        public float GetMaxHp(Minion minion)
        {
            return StaticInfoManager.Instance.MinionTable[new IntegerKeyType(minion.Id, minion.Level)].Hp;
        }
    }
}
