/// <summary>
/// Static holder for the Play Games ELO leaderboard ID constant.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_elo = "LEADERBOARD_ID_PLACEHOLDER";
}
