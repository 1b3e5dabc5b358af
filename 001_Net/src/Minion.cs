using Common.StaticInfo;
using Common.Types;
using Rule;
using UnityEngine;

/// <summary>
/// A creature summoned onto the board during a shot; it has hp but takes no turns.
/// </summary>
public class Minion : ActorBase
{
    public override void Init(ActorContainer actorContainer, IStatusController statusController, int serial, int id, int level,
        TeamType team, int hp, int shield, int positionIndex)
    {
        base.Init(actorContainer, statusController, serial, id, level, team, hp, shield, positionIndex);
        MaxHp = (int)statusController.GetMaxHp(this);
    }

    /// <summary>
    /// Puts the minion's model under it, facing the direction.
    /// </summary>
    public void LoadModel(Vector3 direction)
    {
        var model = Instantiate(BundleManager.Load<GameObject>(StaticInfoManager.Instance.MinionInfos[Id].ModelPrefabPath), transform);
        model.transform.rotation = Quaternion.LookRotation(direction);
    }
}
