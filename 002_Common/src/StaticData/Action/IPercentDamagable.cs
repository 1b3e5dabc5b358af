/*
 * Action data giving one percent-damage figure for actors and one for summoners.
 */
namespace Common.StaticData.Action {
    public interface IPercentDamagable {
        float GetPercentDamageForActor();
        float GetPercentDamageForSummoner();
    }
}
