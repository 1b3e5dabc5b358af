namespace Common.Types {
    /// <summary>
    /// Black moves forward and White backward; A/B and Ally/Blue name the same two teams.
    /// </summary>
    public enum TeamType {
        Black = 0,
        White = 1,
        A = Black,
        B = White,
        Ally = Black,
        Blue = White
    }
}
