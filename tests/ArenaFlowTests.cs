/*
 * Drives the client against the in-process game server through an arena's life. It covers entering
 * a match, giving up a wait, surrendering, failing to connect, losing and regaining the server
 * mid-match, a pull-and-shoot drag, a raw instant-skill request over TCP, and closing the
 * connection on leaving. Each test starts from the lobby and advances the engine with
 * GameHost.StepUntil until a state it can see appears. Tests that stop the server or register a
 * listener undo that in finally blocks, so the other tests sharing the engine find the server
 * running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common.Types;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Events;
using Net.Utility;
using Servers;
using UI2.Common;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TeamType = Dratavex.Network.Protocol.TeamType;

/// <summary>
/// Tests in one xUnit collection do not run in parallel, so these take turns on the shared engine.
/// </summary>
[Collection("Engine")]
public class ArenaFlowTests
{
    /// <summary>
    /// Keeps the IsFinished flag of every arena-recovering event in arrival order, so a test can
    /// wait for a true one after registering an instance with EventSystem.
    /// </summary>
    public class RecoveryListener
    {
        public readonly List<bool> Finished = new List<bool>();

        [Event(EventAttributeType.OnArenaRecovering)]
        public void OnArenaRecovering(OnArenaRecoveringParam param)
        {
            Finished.Add(param.IsFinished);
        }
    }

    /// <summary>
    /// Team is seeded with White, so the wait ends only when something during the load sets it to
    /// Black, not on a Black left from an earlier test.
    /// </summary>
    private static void EnterArena(ArenaMatchType matchType)
    {
        MyInfo.Instance.MatchType = matchType;
        MyInfo.Instance.Team = TeamType.White;
        GameManager.Instance.LoadGameContext(GameContextType.MatchGame);
        GameHost.StepUntil(() => MyInfo.Instance.Team == TeamType.Black);
    }

    [Fact]
    public void AMatchStartsOnTheGameServerAndAGivenUpWaitReturnsToTheLobby()
    {
        GameHost.EnterLobby();

        EnterArena(ArenaMatchType.Single);
        // The lobby is gone and the in-game scene, arena and connection exist while the loading
        // panel is still fully opaque.
        Assert.True(UnityEngine.Object.FindObjectOfType<LobbyHandler>() == null);
        Assert.NotNull(GameObject.Find("InGame"));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<ArenaEntity>());
        Assert.True(GameManager.Instance.IsConnected);
        Assert.Equal(1f, GameObject.Find("LoadingPanel").GetComponent<CanvasGroup>().alpha);

        // A second load with a ranking match and this mission id is expected to give up and return
        // to the lobby. Clearing NumericPlayerInfo and waiting for it to be filled again is how
        // the test sees the lobby come back.
        MyInfo.Instance.MatchType = ArenaMatchType.SingleRanking;
        MyInfo.Instance.SelectedMissionId = 999999;
        LobbyModel.Instance.NumericPlayerInfo = null;
        GameManager.Instance.LoadGameContext(GameContextType.MatchGame);
        GameHost.StepUntil(() => LobbyModel.Instance.NumericPlayerInfo != null);
        Assert.Equal(MyInfo.ReconnectStateInfo.NoNeedReconnect, MyInfo.Instance.CheckReconnect);
        Assert.True(UnityEngine.Object.FindObjectOfType<ArenaEntity>() == null);
    }

    [Fact]
    public void ASurrenderedMatchPlaysTheStageTrackAndShowsTheResultPopupWhoseButtonReturnsToTheLobby()
    {
        // Joins the names of the audio objects under BgmParent. Instantiated prefabs carry Unity's
        // (Clone) suffix, so one stage track reads StageBgm(Clone).
        Func<string> track = () => string.Join(" ", GameObject.Find("BgmParent").transform.GetComponentsInChildren<Effect.AudioController>().Select(c => c.name));
        GameHost.EnterLobby();
        EnterArena(ArenaMatchType.Single);
        Assert.Equal("StageBgm(Clone)", track());
        var inGame = GameObject.Find("InGame").transform;
        // Surrender is pressed only once a turn actor exists; the popup wait has a limit of 20.
        GameHost.StepUntil(() => UnityEngine.Object.FindObjectOfType<ArenaEntity>().CurrentTurnActor != null);
        inGame.Find("Surrender").GetComponent<Button>().onClick.Invoke();
        var popup = inGame.Find("MissionResult");
        GameHost.StepUntil(() => popup.gameObject.activeSelf, 20);
        // Of the four result banners, only _lose is shown after surrendering.
        Assert.Equal(new[] { false, true, false, false }, new[] { "_win", "_lose", "_clear", "_fail" }.Select(n => popup.Find(n).gameObject.activeSelf));

        // Same lobby-return signal as above; the lobby track then replaces the stage track.
        LobbyModel.Instance.NumericPlayerInfo = null;
        popup.Find("OkButton").GetComponent<Button>().onClick.Invoke();
        GameHost.StepUntil(() => LobbyModel.Instance.NumericPlayerInfo != null);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<LobbyHandler>());
        Assert.Equal("LobbyBgm(Clone)", track());
    }

    [Fact]
    public void AFailedConnectionOpensTheMessageBoxWhoseButtonReturnsToTheLobby()
    {
        GameHost.EnterLobby();
        // With the server stopped, the load cannot connect and shows the disconnect box. The
        // finally restarts the server even when an assert fails.
        GameHost.Game.Stop();
        try
        {
            MyInfo.Instance.MatchType = ArenaMatchType.Single;
            GameManager.Instance.LoadGameContext(GameContextType.MatchGame);
            GameHost.StepUntil(() => MessageBox.Instance.gameObject.activeSelf);
            var texts = MessageBox.Instance.GetComponentsInChildren<Text>().Select(t => t.text).ToList();
            Assert.Contains("Disconnected from the game server." + Environment.NewLine + "Returning to the lobby.", texts);
            Assert.Contains("OK", texts);

            LobbyModel.Instance.NumericPlayerInfo = null;
            // GetComponentInChildren takes the box's first Button.
            MessageBox.Instance.GetComponentInChildren<Button>().onClick.Invoke();
            GameHost.StepUntil(() => LobbyModel.Instance.NumericPlayerInfo != null);
            Assert.False(MessageBox.Instance.gameObject.activeSelf);
            Assert.Equal(MyInfo.ReconnectStateInfo.NoNeedReconnect, MyInfo.Instance.CheckReconnect);
        }
        finally
        {
            GameHost.Game.Start();
        }
    }

    [Fact]
    public void AMatchWhoseGameServerStopsAndStartsAgainIsRecoveredAsItStood()
    {
        GameHost.EnterLobby();
        // Registered before the match starts, so no recovering event is missed; unregistered in
        // the finally.
        var listener = new RecoveryListener();
        EventSystem.Instance.Register(listener);
        try
        {
            EnterArena(ArenaMatchType.Single);
            var arena = UnityEngine.Object.FindObjectOfType<ArenaEntity>();
            // Waits for a settled turn so the snapshot is not taken during a turn change.
            GameHost.StepUntil(() => arena.CurrentTurnActor != null && !arena.IsChangeTurnProcessing);
            // The snapshot is the turn holder's serial, then each actor's serial, hp and position
            // ordered by serial. It finds the arena anew because the first one is destroyed while
            // the server is down.
            Func<string> state = () => UnityEngine.Object.FindObjectOfType<ArenaEntity>().CurrentTurnActor.Serial + " " + string.Join(" ",
                UnityEngine.Object.FindObjectsOfType<Actor>().OrderBy(a => a.Serial).Select(a => $"{a.Serial}:{a.Hp}@{a.transform.position}"));
            var before = state();

            GameHost.Game.Stop();
            // Unity's == reports a destroyed object as null, so this waits for the arena to be
            // torn down.
            GameHost.StepUntil(() => arena == null);
            GameHost.Game.Start();
            // Recovery is complete when a recovering event with IsFinished true arrives. The turn
            // holder and every actor's hp and position must then match the snapshot.
            GameHost.StepUntil(() => listener.Finished.Contains(true), 20);
            Assert.Equal(MyInfo.ReconnectStateInfo.None, MyInfo.Instance.CheckReconnect);
            Assert.Equal(before, state());
        }
        finally
        {
            EventSystem.Instance.Unregister(listener);
        }
    }

    [Fact]
    public void AfterTheZoomAPullBackwardsFromAMonsterOnTheBackLineStaysOnTheScreenAndShoots()
    {
        GameHost.EnterLobby();
        EnterArena(ArenaMatchType.Single);
        var arena = UnityEngine.Object.FindObjectOfType<ArenaEntity>();
        GameHost.StepUntil(() => arena.IsGameStartReady && arena.CurrentTurnActor != null && !arena.IsChangeTurnProcessing, 20);
        var shooter = arena.CurrentTurnActor;
        var start = shooter.transform.position;
        // The pull point lies 3 units behind the shooter along -z.
        var pulled = start + new Vector3(0f, 0f, -3f);
        // Press on the shooter, drag to the pull point, hold there one more frame, then release,
        // one fixed frame each. Each point must map inside the screen before the mouse is set.
        foreach (var (point, pressed) in new[] { (start, true), (pulled, true), (pulled, true), (pulled, false) })
        {
            var screen = InputTests.ToScreen(point);
            Assert.True(screen.x >= 0f && screen.x <= Screen.width && screen.y >= 0f && screen.y <= Screen.height, $"{point} off screen at {screen}");
            EngineHost.SetMouse(screen, pressed);
            EngineHost.Step(Time.fixedDeltaTime);
        }
        // The shot flies opposite the pull, so the shooter must move more than 1 unit toward +z.
        GameHost.StepUntil(() => shooter.transform.position.z > start.z + 1f);
    }

    [Fact]
    public void TheGameServerAnswersAnInstantSkillSentOverTheConnection()
    {
        GameHost.EnterLobby();
        // ReceiveTimeout is in milliseconds, so each read waits at most 5 seconds.
        using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ReceiveTimeout = 5000 })
        {
            socket.Connect(IPAddress.Loopback, Settings.GamePort);
            // One send holds the identify, match and skill requests for the same pid; the skill
            // request sets no skill id.
            socket.Send(NetTests.Encode(new WhoAmI { Pid = 900001 }, new SingleMatch { Pid = 900001 }, new ActiveInstanceSkill { Pid = 900001 }));
            // Each frame starts with a 4-byte big-endian id, the hash of the message's protobuf
            // full name. Frames with other ids are skipped until the skill result's id arrives.
            var answer = StringUtil.GetHashCode(ActiveInstanceSkillResult.Descriptor.FullName);
            byte[] frame;
            do
            {
                frame = NetTests.ReadFrame(socket);
            }
            while (((frame[0] << 24) | (frame[1] << 16) | (frame[2] << 8) | frame[3]) != answer);
            // The body follows the 4-byte id; its skill id is expected to be 0.
            Assert.Equal(0, ActiveInstanceSkillResult.Parser.ParseFrom(frame, 4, frame.Length - 4).SkillId);
        }
    }

    [Fact]
    public void LeavingTheArenaClosesTheConnection()
    {
        GameHost.EnterLobby();
        // Connections left from earlier tests must close first, so the count of 1 belongs to this
        // match.
        GameHost.StepUntil(() => GameHost.Game.ConnectionCount == 0);

        EnterArena(ArenaMatchType.Single);
        Assert.Equal(1, GameHost.Game.ConnectionCount);

        // Returning to the lobby must close the match's connection.
        GameHost.EnterLobby();
        GameHost.StepUntil(() => GameHost.Game.ConnectionCount == 0);
    }
}
