using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Assets by their "bundle:asset" names; a scene loads by the name after the colon.
/// </summary>
public static class BundleManager
{
    public static T Load<T>(string path) where T : Object
    {
        return EngineHost.LoadAsset(path) as T;
    }

    /// <summary>
    /// The asset in the player's language; one language ships.
    /// </summary>
    public static T LoadLocalizable<T>(string path) where T : Object
    {
        return Load<T>(path);
    }

    public static void LoadScene(string path, LoadSceneMode mode)
    {
        SceneManager.LoadScene(SceneName(path), mode);
    }

    public static AsyncOperation LoadSceneAsync(string path, LoadSceneMode mode)
    {
        return SceneManager.LoadSceneAsync(SceneName(path), mode);
    }

    private static string SceneName(string path)
    {
        return path.Substring(path.IndexOf(':') + 1);
    }
}
