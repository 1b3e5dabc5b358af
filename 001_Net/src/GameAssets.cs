using System;
using System.Reflection;
using Common.StaticInfo;
using Common.Types;
using UI2.Lobby.Battle.View;
using UI2.Lobby.Common;
using UI2.Lobby.Craft;
using UnityEngine;
using UnityEngine.UI;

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
        EngineHost.AddScene("Lobby", Lobby);
        EngineHost.AddScene("Stage1", () => { });
        EngineHost.AddScene("InGame", () => new GameObject("InGame").AddComponent<UI2.InGame.InGameManager>());
        EngineHost.AddAsset("ui2/common:AIMatchPopup", AIMatchPopup);
        foreach (var grade in Enum.GetNames(typeof(ConsumeGrade)))
        {
            EngineHost.AddAsset("atlas/lobbyui:LobbyAtlas_Cube_" + grade, () => new Sprite());
        }
    }

    /// <summary>
    /// The lobby handler, the menu and the craft screen it shows.
    /// </summary>
    private static void Lobby()
    {
        new GameObject("LobbyHandler").AddComponent<LobbyHandler>();

        var craft = new GameObject("Craft");
        var manager = craft.AddComponent<CraftManager>();
        var view = craft.AddComponent<CraftView>();
        var buttons = new CraftButton[StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.Count];
        for (var i = 0; i < buttons.Length; i++)
        {
            var button = Child(craft, "CraftButton" + (i + 1));
            button.AddComponent<Button>();
            buttons[i] = button.AddComponent<CraftButton>();
            buttons[i].Title = Child(button, "Title").AddComponent<Text>();
            buttons[i].ElixirTextField = Child(button, "Elixir").AddComponent<Text>();
            buttons[i].BatteryTextField = Child(button, "Battery").AddComponent<Text>();
        }
        Link(view, "_craftButtons", buttons);
        Link(view, "_openButton", Child(craft, "OpenButton").AddComponent<Button>());
        Link(view, "_arenaPointField", Child(craft, "ArenaPoint").AddComponent<Text>());
        var motion = craft.AddComponent<CraftMotion>();
        var cube = Child(craft, "Cube");
        Link(motion, "_cube", cube);
        Link(motion, "_cubeIcon", Child(cube, "Icon").AddComponent<Image>());
        Link(motion, "_gradeField", Child(cube, "Grade").AddComponent<Text>());
        craft.SetActive(false);

        var menu = new GameObject("BottomMenu").AddComponent<BottomMenu>();
        Link(menu, "_battleButton", Child(menu.gameObject, "Battle").AddComponent<Button>());
        Link(menu, "_craftButton", Child(menu.gameObject, "Craft").AddComponent<Button>());
        Link(menu, "_craft", manager);
    }

    /// <summary>
    /// The popup with its grid, close and blank buttons and the hidden row template.
    /// </summary>
    private static GameObject AIMatchPopup()
    {
        var popup = new GameObject("AIMatchPopup").AddComponent<AIMatchPopup>();
        var grid = Child(popup.gameObject, "Grid");
        grid.AddComponent<RectTransform>();
        Link(popup, "_grid", grid.AddComponent<GridLayoutGroup>());
        Link(popup, "_closeButton", Child(popup.gameObject, "CloseButton").AddComponent<Button>());
        Link(popup, "_blank", Child(popup.gameObject, "Blank").AddComponent<Button>());

        var row = Hidden(popup.gameObject, "Element");
        var element = row.AddComponent<AIMatchElement>();
        Link(element, "_button", row.AddComponent<UIButton>());
        foreach (var field in new[] { "_rewardGold", "_rewardElixir", "_rewardJewel", "_rewardCube" })
        {
            var reward = Hidden(row, field);
            Hidden(reward, "Double");
            Child(reward, "Count").AddComponent<Text>();
            Child(reward, "Icon").AddComponent<Image>();
            Link(element, field, reward);
        }
        foreach (var field in new[] { "_rewardEmptyCube", "_rewardBattry", "_clearMark", "_newbieMark", "_lock" })
        {
            Link(element, field, Hidden(row, field));
        }
        foreach (var field in new[] { "_descField", "_titleField", "_lockTitleField", "_lockDescField" })
        {
            Link(element, field, Child(row, field).AddComponent<Text>());
        }
        var stageMark = Hidden(Child(row, "StageMarks"), "_stageMark");
        Hidden(stageMark, "Check");
        Link(element, "_stageMark", stageMark);
        Link(popup, "_element", element);
        return popup.gameObject;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private static GameObject Hidden(GameObject parent, string name)
    {
        var child = Child(parent, name);
        child.SetActive(false);
        return child;
    }

    /// <summary>
    /// Sets a serialized private field, as the editor does.
    /// </summary>
    private static void Link(Component component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
