using System;

namespace Common.Types {
    /// <summary>
    /// The match types played on the quick-match route carry the Quick bit.
    /// </summary>
    [Flags]
    public enum ArenaMatchType {
        Unknown = 0,
        Single = 1,
        SingleRanking = 2,
        Easy2 = 4,
        Reserved = 8,
        Quick = 16,
        ArenaAI = Quick | 32,
        AIMatchSingle = Quick | 64,
        ArenaMissionSingle = Quick | 128
    }
}
