namespace Common.Types {
    /// <summary>
    /// The outcome of pressing an active skill: reserved for the next shot, or the reservation
    /// taken back.
    /// </summary>
    public enum ToggleSkillResult {
        ActiveOn,
        ActiveOff
    }
}
