/// <summary>
/// Two guide line styles: Default and Hint.
/// </summary>
public enum GuideLineType
{
    Default,
    Hint
}
