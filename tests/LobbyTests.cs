/*
 * Checks the lobby's traffic with its server, from LobbyHandler calls down to events and
 * LobbyModel. A Replies object registered with EventSystem records the OnMakeCube and OnOpenCube
 * parameters. Each test calls a handler method, steps frames until the matching field is filled,
 * and then reads the error code and the model's changes. Registration is undone before each test
 * ends. A last test checks that an action queued from another thread runs on the main thread.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common.Types;
using Events;
using Net.WWW;
using Types;
using UI2.Common;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class LobbyTests
{
    public class Replies
    {
        public OnMakeCubeParam Made;
        public OnOpenCubeParam Opened;

        [Event(EventAttributeType.OnMakeCube)]
        public void OnMakeCube(OnMakeCubeParam param)
        {
            Made = param;
        }

        [Event(EventAttributeType.OnOpenCube)]
        public void OnOpenCube(OnOpenCubeParam param)
        {
            Opened = param;
        }
    }

    /// <summary>
    /// xUnit creates a new instance of the test class for each test, so Made and Opened start null
    /// in every test.
    /// </summary>
    private readonly Replies _replies = new Replies();

    [Fact]
    public void RepliesReachTheirHandlerUnlessTheSessionExpiredOrTheServerIsChecked()
    {
        GameHost.EnterLobby();
        var handler = Object.FindObjectOfType<LobbyHandler>();
        EventSystem.Instance.Register(_replies);
        // A cube id missing from the design data is answered with StaticDataNotFound.
        handler.MakeCube(99, false);
        GameHost.StepUntil(() => _replies.Made != null);
        Assert.Equal(LobbyErrors.StaticDataNotFound, _replies.Made.ErrorCode);

        // With a wrong session key the reply never reaches OnMakeCube; a session-expired message
        // box shows instead, and its OK requests quitting. The real key is restored before the
        // assertions run.
        var key = WebClient.Instance.SessionKey;
        WebClient.Instance.SessionKey = "expired";
        _replies.Made = null;
        handler.MakeCube(1, false);
        GameHost.StepUntil(() => MessageBox.Instance.gameObject.activeSelf);
        WebClient.Instance.SessionKey = key;
        Assert.Null(_replies.Made);
        Assert.Equal("Your session has expired. Please restart the game.", MessageBox.Instance.transform.Find("Message").GetComponent<Text>().text);
        MessageBox.Instance.GetComponentInChildren<Button>().onClick.Invoke();
        Assert.True(EngineHost.QuitRequested);

        // While CheckingServer is set, the request is answered with the maintenance message and
        // the game returns to the title scene behind the box.
        GameHost.Lobby.CheckingServer = true;
        handler.OpenCube();
        GameHost.StepUntil(() => MessageBox.Instance.gameObject.activeSelf);
        // The title stays until OK: its own copy of GameManager, destroyed in Awake, never starts.
        for (var i = 0; i < 10; i++)
        {
            GameHost.Step();
        }
        GameHost.Lobby.CheckingServer = false;
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        Assert.Null(_replies.Opened);
        EventSystem.Instance.Unregister(_replies);
        Assert.Equal("The server is under maintenance. Please try again later.", MessageBox.Instance.transform.Find("Message").GetComponent<Text>().text);

        // OK tries the lobby again, behind a new loading screen whose bar starts empty and climbs.
        LobbyModel.Instance.NumericPlayerInfo = null;
        // The player info was nulled just above, so the wait below ends only once the retried
        // lobby entry has fetched it again.
        MessageBox.Instance.GetComponentInChildren<Button>().onClick.Invoke();
        var widths = new List<float>();
        GameHost.StepUntil(() =>
        {
            // The panel can be missing in the first frames after OK, hence the null check; widths
            // are sampled only while the panel is fully opaque.
            var panel = GameObject.Find("LoadingPanel")?.GetComponent<CanvasGroup>();
            if (panel != null && panel.alpha == 1f)
            {
                widths.Add(panel.transform.Find("ProgressBar/Fill").localScale.x);
            }
            return LobbyModel.Instance.NumericPlayerInfo != null;
        });
        Assert.Equal(0f, widths[0]);
        Assert.Equal(widths.OrderBy(w => w), widths);
        GameHost.StepUntil(() => GameObject.Find("LoadingPanel").GetComponent<CanvasGroup>().alpha == 0f);
    }

    [Fact]
    public void MadeAndOpenedCubesComeBackAsEventsAndChangeTheModel()
    {
        GameHost.EnterLobby();
        var model = LobbyModel.Instance;
        var gold = model.NumericPlayerInfo.Gold;
        var elixir = model.NumericPlayerInfo.Elixir;
        var emptyCubes = model.EmptyCube.count;
        var battery = model.Battery;
        var cubes = model.Cubes.Count;
        EventSystem.Instance.Register(_replies);

        // A Bronze cube is expected to cost 100 gold, 10 elixir, one empty cube and one battery,
        // and to add one entry to Cubes.
        Object.FindObjectOfType<LobbyHandler>().MakeCube(1, false);
        GameHost.StepUntil(() => _replies.Made != null && model.Battery != battery);
        Assert.Equal(LobbyErrors.Success, _replies.Made.ErrorCode);
        Assert.Equal(ConsumeGrade.Bronze, _replies.Made.Result);
        Assert.Equal(gold - 100, model.NumericPlayerInfo.Gold);
        Assert.Equal(elixir - 10, model.NumericPlayerInfo.Elixir);
        Assert.Equal(emptyCubes - 1, model.EmptyCube.count);
        Assert.Equal(battery.count - 1, model.Battery.count);
        Assert.Equal(cubes + 1, model.Cubes.Count);

        // Opens every cube in turn. The last reply's first reward must be monster 101, and its
        // count must grow; ?? 0 covers a player who had none.
        var capsules = model.MonsterList.Find(m => m.Id == 101)?.Count ?? 0;
        while (model.Cubes.Count > 0)
        {
            _replies.Opened = null;
            Object.FindObjectOfType<LobbyHandler>().OpenCube();
            GameHost.StepUntil(() => _replies.Opened != null);
            Assert.Equal(LobbyErrors.Success, _replies.Opened.ErrorCode);
        }
        Assert.Equal(101, _replies.Opened.RewardList[0].Id);
        Assert.True(model.MonsterList.Find(m => m.Id == 101).Count > capsules);

        // With no cubes left, opening is answered with NoRecord.
        _replies.Opened = null;
        Object.FindObjectOfType<LobbyHandler>().OpenCube();
        GameHost.StepUntil(() => _replies.Opened != null);
        EventSystem.Instance.Unregister(_replies);
        Assert.Equal(LobbyErrors.NoRecord, _replies.Opened.ErrorCode);
    }

    [Fact]
    public void AnActionQueuedFromAnotherThreadRunsOnTheMainThreadNextFrame()
    {
        GameHost.EnterLobby();
        var mainThread = Thread.CurrentThread.ManagedThreadId;
        var ranOn = 0;

        var handler = Object.FindObjectOfType<LobbyHandler>();
        // AddQueue is called from another thread, and the action must not run at once; ranOn stays
        // 0 until the next frame runs it on the test's thread, which drives the engine here.
        var thread = new Thread(() => handler.AddQueue(() => ranOn = Thread.CurrentThread.ManagedThreadId));
        thread.Start();
        thread.Join();
        Assert.Equal(0, ranOn);
        GameHost.Step();

        Assert.Equal(mainThread, ranOn);
    }
}
