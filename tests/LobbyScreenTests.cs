/*
 * Works lobby screens by invoking their buttons' onClick directly and reading Text components by
 * their paths in the hierarchy. It covers the battle popup's mission rows and what a row starts.
 * It also covers the craft screen's requests, its shortage message box and its error replies. The
 * last test checks the toggle-driven SwitchPanels component without entering the lobby.
 */
using System.Collections.Generic;
using System.Linq;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using Events;
using Types;
using UI2.Common;
using UI2.Lobby;
using UI2.Lobby.Battle.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class LobbyScreenTests
{
    /// <summary>
    /// Splits at the first slash only: the first part is found as a root object by name, the rest
    /// as a child path, so "Craft/CraftButton1" finds Craft and then CraftButton1. GameObject.Find
    /// returns only active objects, so the root must be showing.
    /// </summary>
    private static void Click(string path)
    {
        var names = path.Split(new[] { '/' }, 2);
        GameObject.Find(names[0]).transform.Find(names[1]).GetComponent<Button>().onClick.Invoke();
    }

    private static string TextOf(Transform root, string path)
    {
        return root.Find(path).GetComponent<Text>().text;
    }

    private static string[] MessageBoxTexts()
    {
        return MessageBox.Instance.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    [Fact]
    public void TheAIMatchPopupListsTheShownMissionsAndARowStartsTheMatch()
    {
        GameHost.EnterLobby();
        // Sets the clear list to a single cleared id; the first row's marks below must then show
        // one check out of three.
        LobbyModel.Instance.MissionClearList = new Dictionary<int, bool> { { 1101, true } };
        var reward = StaticInfoManager.Instance.MissionRewardInfos[1102];

        // The design data is shared by all tests, so the reward is changed only while the popup is
        // built and then put back; the row must show the value read at build time, 2.
        reward.EmptyCube = 2;
        Click("BottomMenu/Battle");
        reward.EmptyCube = 0;
        // Enumerating a Transform yields only its direct children, which are the rows.
        var rows = Object.FindObjectOfType<AIMatchPopup>().transform.Find("Grid").Cast<Transform>().ToList();
        Assert.Equal(2, rows.Count);
        Assert.Equal("Training Match", TextOf(rows[0], "_titleField"));
        Assert.Equal("Enemies at 125% strength", TextOf(rows[0], "_descField"));
        var marks = rows[0].Find("StageMarks").Cast<Transform>().Where(m => m.gameObject.activeSelf).ToList();
        Assert.Equal(new[] { true, false, false }, marks.Select(m => m.Find("Check").gameObject.activeSelf));
        Assert.Equal("150", TextOf(rows[0], "_rewardGold/Count"));
        Assert.True(rows[0].Find("_rewardGold/Double").gameObject.activeSelf);
        Assert.Equal("2", TextOf(rows[0], "_rewardEmptyCube/Count"));
        Assert.False(rows[0].Find("_lock").gameObject.activeSelf);
        Assert.True(rows[1].Find("_lock").gameObject.activeSelf);
        Assert.Equal("Opens at mystic orb level 2", TextOf(rows[1], "_lockDescField"));

        // Both the close button and the back controller must remove the popup; Destroy takes
        // effect at the end of the frame, so one step runs before each check.
        Click("AIMatchPopup(Clone)/CloseButton");
        GameHost.Step();
        Assert.Null(GameObject.Find("AIMatchPopup(Clone)"));
        Click("BottomMenu/Battle");
        GameManager.Instance.BackButtonController.OnBack();
        GameHost.Step();
        Assert.Null(GameObject.Find("AIMatchPopup(Clone)"));

        Click("BottomMenu/Battle");
        // The first row's button must select mission 1001 with the ArenaAI type and start the
        // match, after which the lobby's BottomMenu is gone. EnterLobby then brings the lobby back
        // for later tests.
        Object.FindObjectOfType<AIMatchPopup>().transform.Find("Grid").GetComponentInChildren<UIButton>().onClick.Invoke();
        Assert.Equal(1001, MyInfo.Instance.SelectedMissionId);
        Assert.Equal(ArenaMatchType.ArenaAI, MyInfo.Instance.MatchType);
        GameHost.StepUntil(() => Object.FindObjectOfType<ArenaEntity>()?.CurrentTurnActor != null);
        Assert.Null(GameObject.Find("BottomMenu"));
        GameHost.EnterLobby();
    }

    [Fact]
    public void CraftingSendsMakeCubeOrOffersJewelsOrTheShopAndShowsTheReply()
    {
        GameHost.EnterLobby();
        var model = LobbyModel.Instance;
        Click("BottomMenu/Craft");
        var craft = GameObject.Find("Craft").transform;
        var cube = craft.Find("Cube").gameObject;
        var gold = model.NumericPlayerInfo.Gold;
        var battery = model.Battery;

        // The wait needs both the cube shown and model.Battery replaced by a different object,
        // which marks that the reply has been applied.
        Click("Craft/CraftButton1");
        GameHost.StepUntil(() => cube.activeSelf && model.Battery != battery);
        Assert.Equal("Bronze", TextOf(craft, "Cube/Grade"));
        Assert.Equal(gold - 100, model.NumericPlayerInfo.Gold);
        Assert.True(model.IsCraftCube);
        Click("Craft/OpenButton");
        GameHost.StepUntil(() => !cube.activeSelf);

        // With 50 gold and no cubes, battery or elixir, the box lists all four shortages; 50 gold
        // plus 150 needed means this craft costs 200 gold, and it needs 20 elixir.
        model.EmptyCube.count = 0;
        model.Battery.count = 0;
        model.Battery.lastReceive = System.DateTime.UtcNow;
        model.NumericPlayerInfo.Gold = 50;
        model.NumericPlayerInfo.Elixir = 0;
        Click("Craft/CraftButton2");
        var box = Object.FindObjectOfType<BuyMessageBox>();
        Assert.EndsWith("No empty cube left.\nNo battery left.\n150 more gold needed.\n20 more elixir needed.", TextOf(box.transform, "Message"));
        // The jewel button, labelled 15, crafts anyway; Unity's == then reports the destroyed box
        // as null.
        Assert.Equal("15", TextOf(box.transform, "JemCube"));
        box.transform.Find("JemCube").GetComponent<Button>().onClick.Invoke();
        GameHost.StepUntil(() => cube.activeSelf);
        Assert.True(box == null);

        // With no jewels the jewel option opens a "Not enough jewels" message, and its OK leaves
        // the craft screen closed.
        model.NumericPlayerInfo.Gold = 50;
        model.NumericPlayerInfo.Jewel = 0;
        Click("Craft/CraftButton1");
        Object.FindObjectOfType<BuyMessageBox>().transform.Find("JemCube").GetComponent<Button>().onClick.Invoke();
        Assert.Contains("Not enough jewels", MessageBoxTexts());
        MessageBox.Instance.GetComponentInChildren<Button>().onClick.Invoke();
        Assert.False(craft.gameObject.activeSelf);

        Click("BottomMenu/Craft");
        // The reply is raised straight as an OnMakeCube event to check the message the screen
        // shows for NotEnoughGold.
        EventSystem.Instance.SendMessage(EventAttributeType.OnMakeCube, new OnMakeCubeParam { ErrorCode = LobbyErrors.NotEnoughGold });
        Assert.Contains("Not enough gold.", MessageBoxTexts());
        MessageBox.Instance.GetComponentInChildren<Button>().onClick.Invoke();
    }

    [Fact]
    public void SwitchPanelsShowsTheMenuWhenOnAndThePanelWhenOff()
    {
        // Runs outside any lobby scene on objects it creates itself, and destroys all three at the
        // end so they do not remain for later tests.
        var toggle = new GameObject("Switch").AddComponent<Toggle>();
        var switchPanels = toggle.gameObject.AddComponent<SwitchPanels>();
        switchPanels.Menu = new GameObject("Menu");
        switchPanels.Panel = new GameObject("Panel");

        toggle.isOn = true;
        Assert.True(switchPanels.Menu.activeSelf);
        Assert.False(switchPanels.Panel.activeSelf);
        toggle.isOn = false;
        Assert.False(switchPanels.Menu.activeSelf);
        Assert.True(switchPanels.Panel.activeSelf);

        Object.Destroy(toggle.gameObject);
        Object.Destroy(switchPanels.Menu);
        Object.Destroy(switchPanels.Panel);
    }
}
