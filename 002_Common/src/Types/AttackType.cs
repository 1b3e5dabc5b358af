using System;

namespace Common.Types {
    /// <summary>
    /// How a hit was dealt; a back attack or a critical hit is combined with its kind.
    /// </summary>
    [Flags]
    public enum AttackType {
        Normal = 1,
        BackAttack = 2,
        Critical = 4,
        Skill = 8
    }
}
