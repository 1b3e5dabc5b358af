using System;
using System.Diagnostics;
using System.Threading;
using Servers;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine and the design data are global state, so test collections run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start program's part for tests: the game's assets, the stand-in servers on 127.0.0.1
/// and frames stepped on the test's thread. The engine is global, so every test that steps frames
/// belongs to the "Engine" collection, which runs alone.
/// </summary>
public static class GameHost
{
    public static readonly LobbyServer Lobby = new LobbyServer();
    public static readonly GameServer Game = new GameServer { Lobby = Lobby };
    private static bool _started;

    public static void Start()
    {
        if (_started)
        {
            return;
        }
        _started = true;
        GameAssets.Register();
        Lobby.Start();
        Game.Start();
    }

    public static void Step()
    {
        EngineHost.Step(1f / 60f);
        Thread.Sleep(1);
    }

    /// <summary>Steps frames until the condition holds; fails after the given real seconds.</summary>
    public static void StepUntil(Func<bool> condition, double seconds = 20)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "Timed out");
            Step();
        }
    }

    /// <summary>
    /// Starts the game from the title scene the first time, later loads the lobby context again;
    /// returns once the player is known and the loading panel has faded.
    /// </summary>
    public static void EnterLobby()
    {
        LobbyModel.Instance.NumericPlayerInfo = null;
        if (UnityEngine.Object.FindObjectOfType<GameManager>() == null)
        {
            SceneManager.LoadScene("TitleScene");
        }
        else
        {
            GameManager.Instance.LoadGameContext(GameContextType.Lobby);
        }
        StepUntil(() => LobbyModel.Instance.NumericPlayerInfo != null);
        StepUntil(() => GameObject.Find("LoadingPanel").GetComponent<CanvasGroup>().alpha == 0f);
    }
}

public class GameHostFixture
{
    public GameHostFixture()
    {
        GameHost.Start();
    }
}

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection : ICollectionFixture<GameHostFixture>
{
}
