using Common.Locale;

/// <summary>
/// Texts by key from the shipped locale file; a key with no text gives the key.
/// </summary>
public class Localizing
{
    public static Localizing Instance { get; } = new Localizing();

    public LocaleType MessageBox_OK { get; } = new LocaleType("UI.MessageBox.OK");

    public string GetValue(string key)
    {
        return LocaleManager.Instance.Get(new LocaleType(key));
    }
}
