using System.Reflection;
using Bgm;
using Common.StaticData;
using Common.StaticInfo;
using Effect;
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
        EngineHost.AddScene("Lobby", () =>
        {
            new GameObject("LobbyHandler").AddComponent<LobbyHandler>();
            SetField(new GameObject("BgmPlayer").AddComponent<BgmPlayer>(), "_path", StaticInfoManager.Instance.SoundInfo.Bgm.LobbyBgmPath);
        });
        EngineHost.AddScene("Stage1", () => { });
        EngineHost.AddScene("InGame", () => new GameObject("InGame").AddComponent<UI2.InGame.InGameManager>());
        RegisterEffects();
    }

    /// <summary>
    /// A blank effect for each path of the visual effect list and a silent sound for each path of
    /// the audio effect list, plus the sounds that the code plays from the sound table.
    /// </summary>
    private static void RegisterEffects()
    {
        var visuals = new VAStaticInfoList<VisualEffectInfo>("VisualEffectInfoList.xml", "Visual");
        visuals.Init("StaticData/");
        foreach (var info in visuals.Infos.Values)
        {
            EngineHost.AddAsset(info.Path, () =>
            {
                var prefab = new GameObject(info.Id);
                var controller = prefab.AddComponent<EffectController>();
                controller.PlayTime = 1f;
                controller.EffectMutationList.Add(new EffectMutation { EffectPrefab = new GameObject(info.Id + "Part"), PlayTime = 1f });
                return prefab;
            });
        }

        var audios = new VAStaticInfoList<AudioEffectInfo>("AudioEffectInfoList.xml", "Audio");
        audios.Init("StaticData/");
        foreach (var info in audios.Infos.Values)
        {
            AddSound(info.Path, false);
        }

        var soundTable = new SpecificInfo<SoundInfo>("SoundInfo.xml");
        soundTable.Init("StaticData/");
        var sounds = soundTable.Get();
        AddSound(sounds.Bgm.LobbyBgmPath, true);
        foreach (var path in new[] { sounds.CommonButtonSfxPath, sounds.ClearPopupSfxPath, sounds.LosePopupSfxPath, sounds.StepClearSfxPath, sounds.StepFailSfxPath })
        {
            AddSound(path, false);
        }
    }

    /// <summary>
    /// A sound of one variant whose silent clip lasts a second.
    /// </summary>
    private static void AddSound(string path, bool loop)
    {
        EngineHost.AddAsset(path, () =>
        {
            var prefab = new GameObject(path.Substring(path.IndexOf(':') + 1));
            var mutation = new AudioMutation { Clip = new AudioClip { length = 1f }, IsLoop = loop };
            prefab.AddComponent<AudioController>().AudioMutationList.Add(mutation);
            return prefab;
        });
    }

    /// <summary>
    /// Sets a field that the engine would fill from the scene file.
    /// </summary>
    private static void SetField(Object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
