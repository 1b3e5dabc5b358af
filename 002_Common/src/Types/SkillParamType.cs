/*
 * Five parameter kinds, Damage 0 through Shield 4, in declaration order.
 */
namespace Common.Types {
    public enum SkillParamType {
        Damage,
        SubDamage,
        Hp,
        HpRate,
        Shield
    }
}
