namespace Common.StaticData.Condition {
    /// <summary>
    /// The numbers a mission condition reads from its data, by the names of the condition's members.
    /// </summary>
    public enum ConditionParamType {
        None,
        TurnCount,
        Count,
        KillCount,
        TargetDamage,
        TargetId,
        SkillId,
        HitCount
    }
}
