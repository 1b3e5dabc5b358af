/*
 * Ten status kinds numbered 0 to 9; the rate, summoner and monster entries come in groups of
 * three, before the last, DamageReduceRate.
 */
namespace Common.Types {
    public enum StatusType {
        NormalDamageRate,
        AddNormalDamageToSummoner,
        AddNormalDamageToMonster,
        SlingActionDamageRate,
        SlingActionDamageToSummoner,
        SlingActionDamageToMonster,
        ComboDamageRate,
        ComboDamageToSummoner,
        ComboDamageToMonster,
        DamageReduceRate
    }
}
