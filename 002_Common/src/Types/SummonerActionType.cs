/*
 * Single member NearAttack, value 0, which is also the default.
 */
namespace Common.Types {
    public enum SummonerActionType {
        NearAttack
    }
}
