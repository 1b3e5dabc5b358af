using System;

namespace Common.Types {
    /// <summary>
    /// The match types played on the quick-match route carry the Quick bit. A single mission starts
    /// its single arena with the selected mission id, as SingleRanking and Easy2 do, so it shares
    /// their values.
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
        AIMatchSingle = SingleRanking,
        ArenaMissionSingle = Easy2
    }
}
