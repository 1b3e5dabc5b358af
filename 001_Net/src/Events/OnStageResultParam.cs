namespace Events
{
    /// <summary>
    /// The match result and rewards as the server reported them.
    /// </summary>
    public class OnStageResultParam : EventParamType
    {
        public bool IsWin;
        public int EloDelta;
        public int AchievedDamageRateCount;
        public int AchievedDamageRateElixir;
        public int Elixir;
        public int Gold;
        public int DiscCapsuleId;
        public int DiscCapsuleCount;
        public int EmptyCubeCount;
    }
}
