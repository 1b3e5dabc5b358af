/*
 * Two reward kinds with implicit values: ArenaMatch 0, FirstWinBattle 1.
 */
namespace Common.Types {
    public enum MissionRewardType {
        ArenaMatch,
        FirstWinBattle
    }
}
