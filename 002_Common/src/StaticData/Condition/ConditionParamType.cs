namespace Common.StaticData.Condition {
    public enum ConditionParamType {
        None
    }
}
