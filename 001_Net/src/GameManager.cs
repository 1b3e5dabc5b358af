using System.Collections.Generic;
using Common.StaticInfo;
using Game;
using UI2.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utility;

/// <summary>
/// Runs the game from the title scene on: loads the design data, enters the lobby, and switches
/// contexts behind the loading screen, updating the current one every frame.
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager>
{
    private const string LobbyScene = "scene/lobby:Lobby";
    private const string InGameScene = "scene/ingame:InGame";
    private const string StageBundle = "scene/stage:";

    private AbstractSceneContext _context;
    private string _arenaStageId;

    public UserConfig UserConfig { get; } = new UserConfig();

    public BackButtonController BackButtonController { get; } = new BackButtonController();

    public bool IsConnected
    {
        get { return _context != null && _context.IsConnected; }
    }

    public override void Init()
    {
        // The tables load once per process; a second load would find their keys taken.
        if (StaticInfoManager.Instance.ResourcePath == null)
        {
            StaticInfoManager.Instance.Init("StaticData/");
            MonoStaticInfoManager.Instance.Init("StaticData/Mono/");
        }
        Debug.Log("Design data loaded");
        _arenaStageId = StaticInfoManager.Instance.StageInfo.FallbackStageId;
        SceneManager.sceneLoaded += OnTitleSceneLoaded;
    }

    /// <summary>
    /// The lobby loads the title scene again when it is under maintenance: the player is told so,
    /// and OK tries the lobby again.
    /// </summary>
    private void OnTitleSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "TitleScene" || !DynamicInfo.MyInfo.Instance.CheckingServer)
        {
            return;
        }
        DynamicInfo.MyInfo.Instance.CheckingServer = false;
        MessageBox mb = MessageBox.Instance;
        mb.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), () => LoadGameContext(GameContextType.Lobby), MessageBox.ColorType.Blue);
        mb.Open(Localizing.Instance.GetValue("UI.LobbyErrors.Connection.Title"), Localizing.Instance.GetValue("UI.LobbyErrors.Connection.CheckingServer"));
    }

    private void Start()
    {
        LoadGameContext(GameContextType.Lobby);
    }

    private void Update()
    {
        _context?.Update();
    }

    /// <summary>
    /// The stage the next arena context plays on.
    /// </summary>
    public void SetArenaContextMainScene(string stageId)
    {
        _arenaStageId = stageId;
    }

    /// <summary>
    /// Leaves the current context, then loads the new one's scenes and enters it with a selector
    /// of its own. The loading screen stays up in an arena until the arena is set up.
    /// </summary>
    public async void LoadGameContext(GameContextType type)
    {
        Debug.Log("LoadGameContext : " + type);
        var old = _context;
        _context = null;
        if (old != null)
        {
            await old.LeaveContext();
        }

        var lobby = type == GameContextType.Lobby;
        var mainScene = lobby ? LobbyScene : StageBundle + _arenaStageId;
        var subScenes = lobby ? new List<string>() : new List<string> { InGameScene };
        AsyncSceneLoader.Instance.DisableLoadingScene = lobby;
        AsyncSceneLoader.Instance.Do(subScenes.ToArray(), mainScene, () =>
        {
            _context = lobby
                ? (AbstractSceneContext)new LobbySceneContext(mainScene, FindObjectOfType<LobbyHandler>(), new ServerSelector())
                : new ArenaSceneContext(mainScene, subScenes, new ServerSelector());
            _context.Enter();
        });
    }

    /// <summary>
    /// Loads the current context's scenes again; the arena then rebuilds itself from the server.
    /// </summary>
    public void ReloadConext()
    {
        AsyncSceneLoader.Instance.DisableLoadingScene = false;
        _context.Reload();
    }
}
