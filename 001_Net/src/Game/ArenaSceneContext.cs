/*
 * Drives the arena scene's networking and controllers. Once all scenes have loaded, it creates a
 * message dispatcher and a net client, builds the controllers around a new arena entity, and
 * registers them and itself as handlers. On entry it either connects and sends WhoAmI, or, if a
 * reconnect was flagged, retries the connection in a coroutine and sends ReconnectInfo. Update
 * polls the dispatcher each call. A lost connection flags a reconnect and reloads the match
 * context, and leaving unregisters events and cleans up the client.
 */
using System;
using UnityEngine;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;
using Effect;
using Dratavex.Network.Protocol;
using Utility;
using DynamicInfo;
using UI2.Common;
using Game.Controllers;

namespace Game
{
    public class ArenaSceneContext : AbstractSceneContext
    {
        private UI2.InGame.InGameManager _inGameManager;
        private SessionController _sessionController;
        private ArenaController _arenaController;
        private GameLogicController _gameLogicController;
        private SingleArenaController _singleArenaController;
        private RecoveryController _recoveryController;

        protected Net.Dispatcher.IDispatcher _dispatcher;
        protected Net.INetSender _netClient;
        /// <summary>
        /// Each InitControllers call creates a new entity along with new controllers, so every
        /// controller shares the same instance.
        /// </summary>
        private ArenaEntity _arenaEntity;

        public ArenaSceneContext(string mainScene, List<string> subScenes, ServerSelector serverSelector) : base(mainScene, serverSelector)
        {
            AddSubScene(subScenes);
        }

        public override bool IsConnected
        {
            // Only valid after AllSceneLoadComplete has assigned _netClient.
            get { return _netClient.IsConnected; }
        }

        protected override void AllSceneLoadComplete()
        {
            EffectManager.Instance.Clear();

            _dispatcher = new Net.Dispatcher.MessageDispatcher();
            // The client is bound to this dispatcher, which Update polls and the controllers are
            // registered on.
            _netClient = Net.NetClient.Create(_dispatcher);

            InitControllers();
            // Registering lets the attributed OnLostConnection method receive events, and
            // LeaveContext undoes it.
            Events.EventSystem.Instance.Register(this);
        }

        protected void InitControllers()
        {
            // When no object named "InGame" exists, Find returns null and the null-conditional
            // calls skip the UI setup instead of throwing.
            var inGameObj = GameObject.Find("InGame");
            _inGameManager = inGameObj?.GetComponent<UI2.InGame.InGameManager>();

            // On reload this clears the previous controllers' handlers, so they do not stay
            // registered beside the new ones.
            _dispatcher.ClearAllHandlers();
            _arenaEntity = ArenaEntity.CreateArena();
            _arenaEntity.StageSceneId = SceneManager.GetActiveScene().name;

            _sessionController = new SessionController(_netClient);
            _arenaController = new ArenaController(_netClient, _arenaEntity);
            _gameLogicController = new GameLogicController(_netClient, _arenaEntity);
            _singleArenaController = new SingleArenaController(_netClient, _arenaEntity);
            // RecoveryController takes the arena controller, so that controller must be built
            // first.
            _recoveryController = new RecoveryController(_netClient, _arenaController, _arenaEntity);

            _inGameManager?.Init(_arenaController);

            _dispatcher.RegisterHandler(this);
            _dispatcher.RegisterHandler(_sessionController);
            _dispatcher.RegisterHandler(_arenaController);
            _dispatcher.RegisterHandler(_gameLogicController);
            _dispatcher.RegisterHandler(_singleArenaController);
            _dispatcher.RegisterHandler(_recoveryController);
        }

        protected override void ReloadComplete()
        {
            //Reload시에 Controllers재설정 시 대응
            InitControllers();

            // Recovery starts only after the controllers are rebuilt, so it works on the new arena
            // entity.
            _recoveryController.StartRecovery();
        }

        protected override async void EnterContext()
        {
            UI2.Lobby.LobbyModel.Instance.IsReturnLobby = true;

            // The Reconnect flag is reset to None before retrying, so the next entry takes the
            // normal connect path.
            if (MyInfo.Instance.CheckReconnect == MyInfo.ReconnectStateInfo.Reconnect)
            {
                MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.None;
                AsyncSceneLoader.Instance.StartCoroutine(RefreshConnectionAsIEnumerator());
            }
            else
            {
                var gameServer = ServerSelector.GetGameServer(MyInfo.Instance.MatchType);
                Debug.Log(string.Format("Connecting to GameServer, {0}:{1}", gameServer.IPAddress, gameServer.Port));

                var connectResult = await _netClient.Connect(gameServer.IPAddress, gameServer.Port);
                // On failure, the OK button sets NoNeedReconnect and returns to the lobby. The
                // button is added before Open shows the box.
                if(connectResult != Net.ConnectResult.Success)
                {
                    Debug.LogError("Can't connect to GameServer, result : " + connectResult);
                    MessageBox.Instance.AddButton(Localizing.Instance.GetValue("UI.MessageBox.OK"), () =>
                    {
                        MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.NoNeedReconnect;
                        GameManager.Instance.LoadGameContext(GameContextType.Lobby);
                    }, MessageBox.ColorType.Blue);
                    // Replaces literal backslash-n sequences in the localized text with real line
                    // breaks.
                    MessageBox.Instance.Open(string.Empty, Localizing.Instance.GetValue("UI.DialogPopupWindow.Error.Disconnected").Replace("\\n", Environment.NewLine));
                }
                else
                {
                    // A fresh connection identifies the player by Pid with WhoAmI, while
                    // RefreshConnection sends ReconnectInfo instead.
                    _netClient.Send(new WhoAmI() { Pid = MyInfo.Instance.Pid }, true);
                    Debug.Log("Send WhoAmI");
                }
            }
        }

        public override async Task LeaveContext()
        {
            Events.EventSystem.Instance.Unregister(this);
            await _netClient.Cleanup();
        }

        /// <summary>
        /// Our own lost connection enters the arena again on the reconnect path; an opponent's lost
        /// connection (ArenaResult.ConnectionLost) leaves ours open and changes nothing here.
        /// </summary>
        [Events.Event(Events.EventAttributeType.OnLostConnection)]
        public void OnLostConnection(Events.OnLostConnectionParam param)
        {
            if (!IsConnected)
            {
                MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.Reconnect;
                GameManager.Instance.LoadGameContext(GameContextType.MatchGame);
            }
        }

        public override void Update()
        {
            // Update can run before AllSceneLoadComplete has created the dispatcher, so it returns
            // early until then.
            if (_dispatcher == null)
                return;

            _dispatcher.PollMessage();
        }

        /// <summary>
        /// 클라이언트가 서버소켓과 세션소켓이 끊겼는지를 체크하고 끊겼다면 재연결(RefreshConnection)을 시도하는 함수
        /// </summary>
        public override async Task RefreshConnection()
        {
            var gameServer = ServerSelector.GetGameServer(MyInfo.Instance.MatchType);
            Debug.Log(string.Format("Reconnecting to GameServer, {0}:{1}", gameServer.IPAddress, gameServer.Port));

            var connectResult = await _netClient.Connect(gameServer.IPAddress, gameServer.Port);

            // A failure is only logged here; RefreshConnectionAsIEnumerator decides whether to try
            // again.
            if (connectResult != Net.ConnectResult.Success)
            {
                Debug.LogError("Can't reconnect to GameServer, result : " + connectResult);
            }
            else
            {
                _netClient.Send(new ReconnectInfo() { Pid = MyInfo.Instance.Pid }, true);
                Debug.Log("Send Reconnect");
            }
        }

        /// <summary>
        /// 매칭되거나 매칭종료시 새로운 게임서버로 이동하는 과정에서 성공할때까지 재연결을 시도하는 코루틴.
        /// (매칭시 전의 연결이 이미 끊겨 있더라도 성공할때까지 재연결을 시도하기 위해 사용)
        /// </summary>
        private IEnumerator RefreshConnectionAsIEnumerator()
        {
            var waitTime = new WaitForSeconds(1);
            var count = 0;
            // Allows at most 30 attempts, each followed by a one-second wait when it fails. If all
            // fail, the loop spends 30 seconds waiting plus each attempt's connect time before
            // giving up.
            while (count < 30)
            {
                count++;
                yield return RefreshConnection().AsIEnumerator();

                // Success is judged by GameManager.Instance.IsConnected rather than by the connect
                // result.
                if (GameManager.Instance.IsConnected)
                {
                    yield break;
                }

                yield return waitTime;
            }

            // After the last attempt fails, it falls back to the lobby with NoNeedReconnect, the
            // same as a failed first connect in EnterContext.
            MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.NoNeedReconnect;
            GameManager.Instance.LoadGameContext(GameContextType.Lobby);
        }
    }
}
