/*
 * Eight result kinds numbered 0 to 7, SkillActive first and Damage last.
 */
namespace Common.Types {
    public enum SkillResultParameterType {
        SkillActive,
        CreateMoveObject,
        Frame,
        LateFrame,
        Marking,
        Buff,
        Heal,
        Damage
    }
}
