/*
 * Three actor kinds with implicit values: Monster 0, Summoner 1, Puzzle 2.
 */
namespace Common.Types {
    public enum ActorType {
        Monster,
        Summoner,
        Puzzle
    }
}
