namespace Common.Types {
    /// <summary>
    /// Why a team's mp changed; sent by the game server as an int.
    /// </summary>
    public enum ChangeMpReason {
        ChangeTurn,
        GetSpecialItem
    }
}
