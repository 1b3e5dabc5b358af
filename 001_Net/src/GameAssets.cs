using UnityEngine;

/// <summary>
/// The game's scenes and prefabs as blank placeholders holding only the objects, components and
/// child names the code looks up. The host registers them once before the first frame.
/// </summary>
public static class GameAssets
{
    public static void Register()
    {
        EngineHost.AddScene("TitleScene", () => new GameObject("GameManager").AddComponent<GameManager>());
        EngineHost.AddScene("Loading", () =>
        {
            var panel = new GameObject("LoadingPanel");
            panel.AddComponent<CanvasGroup>();
            Child(Child(panel, "ProgressBar"), "Fill").AddComponent<AnimatedProgressBar>();
        });
        EngineHost.AddScene("Lobby", () => new GameObject("LobbyHandler").AddComponent<LobbyHandler>());
        EngineHost.AddScene("Stage1", () => { });
        EngineHost.AddScene("InGame", () => new GameObject("InGame").AddComponent<UI2.InGame.InGameManager>());
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
