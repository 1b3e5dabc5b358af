/*
 * Register gives EngineHost a builder for each scene name and a factory for each asset path, so
 * nothing is built until the engine asks for that scene or asset. Builders assemble hierarchies
 * with Child and Hidden, then fill the components' non-public fields with SetField by name through
 * reflection. Each field string must therefore match a field of its target type exactly. The
 * effect and sound paths come from static data files read during registration. The Stage1 and
 * Lobby builders read StaticInfoManager only when they run, so its tables must be loaded before
 * those scenes are built.
 */
using System.Reflection;
using Bgm;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using Effect;
using UI2.Lobby.Battle.View;
using UI2.Lobby.Common;
using UI2.Lobby.Craft;
using UI2.Lobby.Shop;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and prefabs as blank placeholders holding only the objects, components and
/// child names the code looks up. The host registers them once before the first frame.
/// </summary>
public static class GameAssets
{
    /// <summary>
    /// Each entry is a deferred builder except RegisterEffects at the end, which reads its XML
    /// files during this call.
    /// </summary>
    public static void Register()
    {
        EngineHost.AddScene("TitleScene", () =>
        {
            // GameManager's Start calls LoadGameContext for the lobby, so building this scene is
            // what moves the game on to the lobby.
            new GameObject("GameManager").AddComponent<GameManager>();
            // A skill's change of size runs evenly from none of it to all of it.
            new GameObject("ScriptableObjectSharer").AddComponent<Pool.ScriptableObjectSharer>().AnimationCurves =
                new Pool.ScriptableObjectSharer.Curves { ChangeSizeCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)) };
        });
        EngineHost.AddScene("Loading", () =>
        {
            var panel = new GameObject("LoadingPanel");
            panel.AddComponent<CanvasGroup>();
            // Child nests Fill under ProgressBar under LoadingPanel; only Fill carries the
            // AnimatedProgressBar, and the CanvasGroup sits on the panel root.
            Child(Child(panel, "ProgressBar"), "Fill").AddComponent<AnimatedProgressBar>();
        });
        EngineHost.AddScene("Lobby", Lobby);
        EngineHost.AddScene("Stage1", () =>
        {
            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.transform.position = new Vector3(0f, 12f, -18f);
            // The view looks along (0,-1,1), 45 degrees down toward +z; from (0,12,-18) its centre
            // ray drops 12 units and so meets the ground y=0 at z=-6.
            camera.transform.rotation = Quaternion.LookRotation(new Vector3(0f, -1f, 1f));
            // The walls of a 12 by 20 board around the origin, as the game server stand-in's.
            Wall(new Vector3(-6.5f, 0f, 0f), new Vector3(1f, 2f, 22f));
            // Side walls are 1 thick and centred at x=±6.5, so their inner faces lie at x=±6; at
            // 22 long they run from z=-11 to 11. All walls are 2 tall, spanning y=-1 to 1.
            Wall(new Vector3(6.5f, 0f, 0f), new Vector3(1f, 2f, 22f));
            // End walls' inner faces sit at z=±10; at 14 wide they reach x=±7, the side walls'
            // outer faces, so the corners close.
            Wall(new Vector3(0f, 0f, -10.5f), new Vector3(14f, 2f, 1f));
            Wall(new Vector3(0f, 0f, 10.5f), new Vector3(14f, 2f, 1f));
            // The ground that the pointer's ray lands on, its top at the board's height.
            var ground = new GameObject("Ground") { layer = LayerMask.NameToLayer("InputRaycastable") };
            ground.transform.position = new Vector3(0f, -0.5f, 0f);
            // Centred at y=-0.5 and 1 tall, the box's top face is y=0; at 100 wide it reaches 50
            // out each way, far past the walls.
            ground.AddComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
            // The stage music path is read when this scene is built, not at registration; SetField
            // fills BgmPlayer's non-public _path.
            SetField(new GameObject("BgmPlayer").AddComponent<BgmPlayer>(), "_path", StaticInfoManager.Instance.SoundInfo.Bgm.StageBgmPath);
        });
        EngineHost.AddScene("InGame", () =>
        {
            var inGame = new GameObject("InGame").AddComponent<UI2.InGame.InGameManager>().gameObject;
            // Each name becomes a direct child with a Button; the ActiveSkill child is found again
            // by that same name below.
            foreach (var button in new[] { "CountdownFinish", "Emotion", "ActiveSkill", "Retry", "Surrender" })
            {
                Child(inGame, button).AddComponent<Button>();
            }
            MissionResult(inGame);
            // World input stops over the active skill button, a screen rect at the bottom right.
            inGame.AddComponent<GraphicRaycaster>();
            inGame.AddComponent<Input.UIRaycastTarget>();
            // Adding RectTransform gives the ActiveSkill child a screen rect in place of its plain
            // Transform.
            var skillButton = inGame.transform.Find("ActiveSkill").gameObject.AddComponent<RectTransform>();
            skillButton.position = new Vector3(1180f, 100f, 0f);
            // With the default centre pivot, position (1180,100) and a 160 square size make the
            // rect span x 1100 to 1260 and y 20 to 180.
            skillButton.sizeDelta = new Vector2(160f, 160f);
            // The Image is the Graphic that a GraphicRaycaster can hit.
            skillButton.gameObject.AddComponent<Image>();
        });
        EngineHost.AddAsset("prefab:Actor", () =>
        {
            // Pressed and picked on its root; moving actors sweep against its body.
            var actor = new GameObject("Actor") { layer = LayerMask.NameToLayer("ActorSkillPick") };
            actor.AddComponent<SphereCollider>();
            // Body's sphere is on the Actor layer and the root's is on ActorSkillPick, so a query
            // masked to one layer meets only that collider, though both have the default size and
            // the same centre.
            Child(actor, "Body").AddComponent<SphereCollider>().gameObject.layer = LayerMask.NameToLayer("Actor");
            actor.AddComponent<Animator>();
            return actor.AddComponent<Actor>().gameObject;
        });
        EngineHost.AddAsset("prefab:Minion", () => new GameObject("Minion").AddComponent<Minion>().gameObject);
        EngineHost.AddAsset("prefab:HeightGraph", () =>
        {
            var graph = new GameObject("HeightGraph").AddComponent<Utility.AnimationCurve>();
            // Keys built from time and value alone have flat tangents, so the curve eases up from
            // 0, levels at 2 at time 0.5, and eases back to 0 at 1. Curve is UnityEngine's
            // AnimationCurve on the Utility component.
            graph.Curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 2f), new Keyframe(1f, 0f));
            return graph.gameObject;
        });
        EngineHost.AddAsset("ui2/common:AIMatchPopup", AIMatchPopup);
        EngineHost.AddAsset("ui2/mission:MissionStateMessage", MissionStateMessage);
        EngineHost.AddAsset("ui2/in_game:DragRenderer", DragRenderer);
        // A bare object with a MeshFilter and no renderer.
        EngineHost.AddAsset("prefab:Arrows/CurvedArrow", () => new GameObject("CurvedArrow").AddComponent<MeshFilter>().gameObject);
        foreach (var grade in System.Enum.GetNames(typeof(ConsumeGrade)))
        {
            // One sprite per ConsumeGrade name, so a new enum member gets its own path here with
            // no change to this loop.
            EngineHost.AddAsset("atlas/lobbyui:LobbyAtlas_Cube_" + grade, () => new Sprite());
        }
        // Runs last; unlike the builders above, it reads its XML files now.
        RegisterEffects();
    }

    /// <summary>
    /// A blank effect for each path of the visual effect list and a silent sound for each path of
    /// the audio effect list, plus the sounds that the code plays from the sound table.
    /// </summary>
    private static void RegisterEffects()
    {
        var visuals = new VAStaticInfoList<VisualEffectInfo>("VisualEffectInfoList.xml", "Visual");
        // This is its own copy of the visual list, read from StaticData/ during registration,
        // apart from StaticInfoManager's tables.
        visuals.Init("StaticData/");
        foreach (var info in visuals.Infos.Values)
        {
            // In C# each foreach pass has a fresh info variable, so each factory builds its own
            // entry rather than the last one.
            EngineHost.AddAsset(info.Path, () =>
            {
                var prefab = new GameObject(info.Id);
                var controller = prefab.AddComponent<EffectController>();
                controller.PlayTime = 1f;
                // Each effect lasts one second, with a single part named after the Id plus Part,
                // of the same length.
                controller.EffectMutationList.Add(new EffectMutation { EffectPrefab = new GameObject(info.Id + "Part"), PlayTime = 1f });
                return prefab;
            });
        }

        var audios = new VAStaticInfoList<AudioEffectInfo>("AudioEffectInfoList.xml", "Audio");
        audios.Init("StaticData/");
        foreach (var info in audios.Infos.Values)
        {
            // Effect sounds are registered not to loop.
            AddSound(info.Path, false);
        }

        var soundTable = new SpecificInfo<SoundInfo>("SoundInfo.xml");
        soundTable.Init("StaticData/");
        // SpecificInfo holds one SoundInfo record, which Get returns after Init has read the file.
        var sounds = soundTable.Get();
        // The three music paths loop; the lobby and stage paths are the ones the Lobby and Stage1
        // builders hand to their BgmPlayer.
        foreach (var path in new[] { sounds.Bgm.LobbyBgmPath, sounds.Bgm.StageBgmPath, sounds.Bgm.ArenaMissionBgmPath })
        {
            AddSound(path, true);
        }
        foreach (var path in new[] { sounds.CommonButtonSfxPath, sounds.ClearPopupSfxPath, sounds.LosePopupSfxPath, sounds.StepClearSfxPath, sounds.StepFailSfxPath })
        {
            AddSound(path, false);
        }
    }

    /// <summary>
    /// The lobby handler, its music, the menu with the craft and shop screens it shows, and the
    /// ads button.
    /// </summary>
    private static void Lobby()
    {
        // This is the LobbyHandler that GameManager finds with FindObjectOfType when it creates
        // the lobby context.
        new GameObject("LobbyHandler").AddComponent<LobbyHandler>();
        SetField(new GameObject("BgmPlayer").AddComponent<BgmPlayer>(), "_path", StaticInfoManager.Instance.SoundInfo.Bgm.LobbyBgmPath);

        var craft = new GameObject("Craft");
        var manager = craft.AddComponent<CraftManager>();
        var view = craft.AddComponent<CraftView>();
        // There is one button per consume-elixir entry, read when the scene is built. With three
        // entries, the children are CraftButton1 to CraftButton3, since names count from 1.
        var buttons = new CraftButton[StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.Count];
        for (var i = 0; i < buttons.Length; i++)
        {
            var button = Child(craft, "CraftButton" + (i + 1));
            button.AddComponent<Button>();
            buttons[i] = button.AddComponent<CraftButton>();
            // Title, Elixir and Battery are public and set directly, because SetField reaches only
            // non-public fields.
            buttons[i].Title = Child(button, "Title").AddComponent<Text>();
            buttons[i].ElixirTextField = Child(button, "Elixir").AddComponent<Text>();
            buttons[i].BatteryTextField = Child(button, "Battery").AddComponent<Text>();
        }
        SetField(view, "_craftButtons", buttons);
        SetField(view, "_openButton", Child(craft, "OpenButton").AddComponent<Button>());
        SetField(view, "_arenaPointField", Child(craft, "ArenaPoint").AddComponent<Text>());
        var motion = craft.AddComponent<CraftMotion>();
        var cube = Child(craft, "Cube");
        SetField(motion, "_cube", cube);
        SetField(motion, "_cubeIcon", Child(cube, "Icon").AddComponent<Image>());
        SetField(motion, "_gradeField", Child(cube, "Grade").AddComponent<Text>());
        // Craft is deactivated only after all its parts are wired; the menu reaches it through
        // _craft.
        craft.SetActive(false);

        var shop = new GameObject("Shop").AddComponent<ShopView>();
        var row = Hidden(shop.gameObject, "Row");
        Child(row, "Price").AddComponent<Text>();
        // _row gets the Button on the hidden Row, which has a Price text child.
        SetField(shop, "_row", row.AddComponent<Button>());
        shop.gameObject.SetActive(false);

        new GameObject("AdsButton").AddComponent<Button>().onClick.AddListener(() => AdMobManager.Instance.Show());

        var menu = new GameObject("BottomMenu").AddComponent<BottomMenu>();
        SetField(menu, "_battleButton", Child(menu.gameObject, "Battle").AddComponent<Button>());
        SetField(menu, "_craftButton", Child(menu.gameObject, "Craft").AddComponent<Button>());
        SetField(menu, "_craft", manager);
        SetField(menu, "_shopButton", Child(menu.gameObject, "Shop").AddComponent<Button>());
        // _shop takes the ShopView component, just as _craft took the CraftManager rather than a
        // GameObject.
        SetField(menu, "_shop", shop);
    }

    /// <summary>
    /// The popup with its grid, close and blank buttons and the hidden row template.
    /// </summary>
    private static GameObject AIMatchPopup()
    {
        var popup = new GameObject("AIMatchPopup").AddComponent<AIMatchPopup>();
        var grid = Child(popup.gameObject, "Grid");
        grid.AddComponent<RectTransform>();
        SetField(popup, "_grid", grid.AddComponent<GridLayoutGroup>());
        SetField(popup, "_closeButton", Child(popup.gameObject, "CloseButton").AddComponent<Button>());
        SetField(popup, "_blank", Child(popup.gameObject, "Blank").AddComponent<Button>());

        var row = Hidden(popup.gameObject, "Element");
        var element = row.AddComponent<AIMatchElement>();
        SetField(element, "_button", row.AddComponent<UIButton>());
        // Each reward slot is a hidden child named after its field, holding a hidden Double
        // marker, a Count text and an Icon image. The field receives the slot GameObject, not a
        // component.
        foreach (var field in new[] { "_rewardGold", "_rewardElixir", "_rewardJewel", "_rewardCube", "_rewardEmptyCube" })
        {
            var reward = Hidden(row, field);
            Hidden(reward, "Double");
            Child(reward, "Count").AddComponent<Text>();
            Child(reward, "Icon").AddComponent<Image>();
            SetField(element, field, reward);
        }
        // These four are bare hidden objects stored under the names they carry.
        foreach (var field in new[] { "_rewardBattry", "_clearMark", "_newbieMark", "_lock" })
        {
            SetField(element, field, Hidden(row, field));
        }
        foreach (var field in new[] { "_descField", "_titleField", "_lockTitleField", "_lockDescField" })
        {
            SetField(element, field, Child(row, field).AddComponent<Text>());
        }
        // The stage mark is hidden under a visible StageMarks parent and holds a hidden Check
        // child.
        var stageMark = Hidden(Child(row, "StageMarks"), "_stageMark");
        Hidden(stageMark, "Check");
        SetField(element, "_stageMark", stageMark);
        SetField(popup, "_element", element);
        return popup.gameObject;
    }

    /// <summary>
    /// The centre banner with its header and title, the goal and the state line, each a part with
    /// its text.
    /// </summary>
    private static GameObject MissionStateMessage()
    {
        var message = new GameObject("MissionStateMessage").AddComponent<UI2.Mission.MissionStateMessage>();
        var center = Child(message.gameObject, "CenterMessage");
        SetField(message, "_centerMessage", center);
        SetField(message, "_headerTextField", Child(center, "Header").AddComponent<Text>());
        SetField(message, "_titleTextField", Child(center, "Title").AddComponent<Text>());
        // Each part is stored both as a GameObject and through its Text. Header and Title are
        // children of CenterMessage, while Condition and StateMessage carry their Text themselves.
        var condition = Child(message.gameObject, "Condition");
        SetField(message, "_condition", condition);
        SetField(message, "_conditionTextField", condition.AddComponent<Text>());
        var state = Child(message.gameObject, "StateMessage");
        SetField(message, "_stateMessage", state);
        SetField(message, "_stateTextField", state.AddComponent<Text>());
        return message.gameObject;
    }

    /// <summary>
    /// The hidden result popup of the in-game UI: its banners, the OK button with its label, and
    /// the reward slots with the parts they fill.
    /// </summary>
    private static void MissionResult(GameObject inGame)
    {
        // The popup is made inactive under the in-game root before its component is added.
        var popup = Hidden(inGame, "MissionResult");
        var result = popup.AddComponent<UI2.Mission.MissionResult>();
        foreach (var field in new[] { "_win", "_lose", "_clear", "_fail" })
        {
            SetField(result, field, Child(popup, field).AddComponent<Image>());
        }
        var ok = Child(popup, "OkButton");
        SetField(result, "_okButton", ok.AddComponent<Button>());
        SetField(result, "_okButtonTextField", Child(ok, "Text").AddComponent<Text>());
        var reward = Child(popup, "WinReward");
        SetField(result, "_winReward", reward);
        var background = Child(reward, "Background");
        background.AddComponent<RectTransform>();
        SetField(result, "_winRewardBackground", background.AddComponent<Image>());
        // Only the _cube slot goes into a field; its Icon child does not.
        var cube = Child(reward, "_cube");
        Child(cube, "Icon").AddComponent<Image>();
        SetField(result, "_cube", cube);
        foreach (var field in new[] { "_monster", "_skill" })
        {
            var capsule = Child(reward, field);
            Child(capsule, "DiscCapsuleIcon").AddComponent<Image>();
            Child(capsule, "DiscCapsuleCountField").AddComponent<Text>();
            Child(capsule, "Grade").AddComponent<Image>();
            SetField(result, field, capsule);
        }
        // Each count slot gets a CountField text and a bare Double child, which, unlike the popup
        // rows' Double, is left active.
        foreach (var field in new[] { "_elixir", "_gold", "_jewel" })
        {
            var count = Child(reward, field);
            Child(count, "CountField").AddComponent<Text>();
            Child(count, "Double");
            SetField(result, field, count);
        }
        SetField(result, "_emptyCube", Child(reward, "_emptyCube"));
    }

    /// <summary>
    /// The drag indicator: its press point, input point and line under a render parent hidden
    /// until the first press.
    /// </summary>
    private static GameObject DragRenderer()
    {
        var dragRenderer = new GameObject("DragRenderer").AddComponent<Input.DragRenderer>();
        var render = Hidden(dragRenderer.gameObject, "Render");
        SetField(dragRenderer, "_pressPoint", Child(render, "PressPoint").AddComponent<Image>());
        SetField(dragRenderer, "_inputPoint", Child(render, "InputPoint").AddComponent<Image>());
        // _line takes a RectTransform, not an Image like the two points.
        SetField(dragRenderer, "_line", Child(render, "Line").AddComponent<RectTransform>());
        // The Animator sits on the root, so it stays active while Render is hidden.
        SetField(dragRenderer, "_anim", dragRenderer.gameObject.AddComponent<Animator>());
        SetField(dragRenderer, "_renderParent", render);
        return dragRenderer.gameObject;
    }

    /// <summary>
    /// A sound of one variant whose silent clip lasts a second.
    /// </summary>
    private static void AddSound(string path, bool loop)
    {
        EngineHost.AddAsset(path, () =>
        {
            // Names the object by the text after the first colon, so bundle:Name gives Name. With
            // no colon, IndexOf returns -1, Substring starts at 0, and the whole path is kept.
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
        // These flags find only non-public instance fields, and not a base class's private ones. A
        // wrong name makes GetField return null, and SetValue then throws a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static void Wall(Vector3 position, Vector3 size)
    {
        var wall = new GameObject("Wall") { layer = LayerMask.NameToLayer("Stage") };
        // position is the box's centre and size its full extent, which the wall numbers in Stage1
        // rely on.
        wall.transform.position = position;
        wall.AddComponent<BoxCollider>().size = size;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        // worldPositionStays false keeps the child's local identity transform, so it sits at its
        // parent's origin.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private static GameObject Hidden(GameObject parent, string name)
    {
        var child = Child(parent, name);
        // Only the new child is deactivated; children added to it later stay active themselves but
        // are hidden through it until it is shown.
        child.SetActive(false);
        return child;
    }
}
