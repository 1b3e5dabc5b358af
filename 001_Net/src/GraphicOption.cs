/// <summary>
/// Three graphics quality levels, ordered Low, Middle, High from 0.
/// </summary>
public enum GraphicOption
{
    Low,
    Middle,
    High,
}
