using UnityEngine;

/// <summary>
/// Sprites by name from the lobby UI atlas and the card atlas.
/// </summary>
public class LoadAllSprite
{
    public static LoadAllSprite Instance { get; } = new LoadAllSprite();

    public Sprite GetLobbyUIAtlas(string spriteName)
    {
        return BundleManager.Load<Sprite>("atlas/lobbyui:" + spriteName);
    }

    public Sprite GetCardAtlas(string spriteName)
    {
        return BundleManager.Load<Sprite>("atlas/card:" + spriteName);
    }
}
