/// <summary>
/// Which game context runs: lobby, loading, match, single, test or replay.
/// </summary>
public enum GameContextType
{
    Lobby,
    Loading,
    MatchGame,
    SingleMatchGame,
    SingleArenaGame,
    TestGame,
    TestReplay
}
