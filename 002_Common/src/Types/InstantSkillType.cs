using System;

namespace Common.Types {
    [Flags]
    public enum InstantSkillType {
        None = 0
    }
}
