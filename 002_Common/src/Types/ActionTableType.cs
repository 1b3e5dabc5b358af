/*
 * Three kinds with implicit values: Damage 0, Shield 1, NormalDamageRate 2.
 */
namespace Common.Types {
    public enum ActionTableType {
        Damage,
        Shield,
        NormalDamageRate
    }
}
