/// <summary>
/// The player's settings.
/// </summary>
public class UserConfig
{
    public float BgmVolume { get; set; } = 1f;
    public bool GuideLineLockEnable { get; set; }
}
