/*
 * Flags enum where None is 0 and Enemy is the only bit, 1.
 */
using System;

namespace Common.Types {
    [Flags]
    public enum InstantSkillType {
        None = 0,
        Enemy = 1
    }
}
