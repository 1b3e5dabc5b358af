/*
 * Drives the game through the lobby with frames stepped on the test's thread. The first test
 * checks what entering the lobby sets up. The second loads the lobby context a second time and
 * samples the progress bar's fill on every frame. It checks that the bar starts at zero, passes a
 * middle value and never shrinks, and that the panel stays opaque until DisableLoadingScene is set
 * back to true.
 */
using System.Collections.Generic;
using System.Linq;
using DynamicInfo;
using UI2.Lobby;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GameFlowTests
{
    [Fact]
    public void TheGameStartsAndEntersTheLobby()
    {
        GameHost.EnterLobby();

        Assert.NotEqual(0, MyInfo.Instance.Pid);
        Assert.Equal("Player" + MyInfo.Instance.Pid, MyInfo.Instance.Playerinfo.Nickname);
        Assert.Same(MyInfo.Instance.Playerinfo.NumericPlayerInfo, LobbyModel.Instance.NumericPlayerInfo);
        Assert.Equal(5, LobbyModel.Instance.Battery.maxCount);
        Assert.NotNull(Object.FindObjectOfType<LobbyHandler>());
    }

    [Fact]
    public void TheLoadingScreenCoversTheSwitchAndFadesOnceAllowed()
    {
        GameHost.EnterLobby();
        var oldHandler = Object.FindObjectOfType<LobbyHandler>();
        var panel = GameObject.Find("LoadingPanel").GetComponent<CanvasGroup>();
        var fill = panel.transform.Find("ProgressBar/Fill");

        GameManager.Instance.LoadGameContext(GameContextType.Lobby);
        // While this is false, the panel is expected to keep covering the screen even after the
        // bar is full, as the 30 extra frames below check.
        AsyncSceneLoader.Instance.DisableLoadingScene = false;
        Assert.Equal(1f, panel.alpha);
        var widths = new List<float>();
        GameHost.StepUntil(() =>
        {
            widths.Add(fill.localScale.x);
            return LobbyModel.Instance.NumericPlayerInfo != null && fill.localScale.x == 1f;
        });

        // Unity's overloaded == reports a destroyed component as null, so this sees the old
        // handler destroyed by the switch where Assert.Null would not.
        Assert.True(oldHandler == null);
        Assert.NotNull(Object.FindObjectOfType<LobbyHandler>());
        Assert.Equal(0f, widths[0]);
        Assert.Contains(widths, w => w > 0f && w < 1f);
        Assert.Equal(widths.OrderBy(w => w), widths);
        for (var i = 0; i < 30; i++)
        {
            GameHost.Step();
        }
        Assert.Equal(1f, panel.alpha);

        AsyncSceneLoader.Instance.DisableLoadingScene = true;
        GameHost.StepUntil(() => panel.alpha == 0f);
    }
}
