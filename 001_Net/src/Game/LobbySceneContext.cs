/*
 * Lobby scene context. When all scenes have loaded, it asks the server selector for the lobby URL.
 * The selector's LobbyUrlDiscovered event then initializes the web client, registers the lobby
 * handler and enters the lobby. Session expiry shows a message box whose OK button quits the
 * application. A server check marks MyInfo and loads TitleScene. Leaving the context unregisters
 * the handler, and the reload, enter, update and refresh hooks do nothing.
 */
using Net.WWW;
using UnityEngine;
using UnityEngine.SceneManagement;
using UI2.Common;
using Utility;
using System.Threading.Tasks;

namespace Game
{
    public class LobbySceneContext : AbstractSceneContext
    {
        private readonly LobbyHandler _lobbyHandler;

        public LobbySceneContext(string mainSceneName, LobbyHandler handler, ServerSelector serverSelector)
            : base(mainSceneName, serverSelector)
        {
            _lobbyHandler = handler;

            // Without a selector, no lobby URL is ever requested or discovered, so EnterLobby
            // never runs.
            if (ServerSelector != null)
            {
                ServerSelector.LobbyUrlDiscovered += EnterLobby;
            }
        }

        private void EnterLobby(string url, bool ssl)
        {
            Debug.Log(string.Format("Url : {0}, isSsl : {1}", url, ssl));

            WebClient.Instance.Init(url, ssl, OnSessionExpire, OnCheckingServer);
            WebClient.Instance.RegisterHandler(_lobbyHandler);
            _lobbyHandler.EnterLobby();
        }

        protected override void AllSceneLoadComplete()
        {
            // Leftover effects are cleared before the lobby URL is requested.
            Effect.EffectManager.Instance.Clear();

            if (ServerSelector != null)
            {
                ServerSelector.GetLobbyServerUrl();
            }
        }

        protected override void ReloadComplete()
        {
        }

        protected override void EnterContext()
        {
        }

        public override Task LeaveContext()
        {
            WebClient.Instance.UnregisterHandler(_lobbyHandler);
            // Task.Delay(0) returns a task that has already completed, so leaving the context
            // finishes synchronously.
            return Task.Delay(0);
        }
        
        public override void Update()
        {
        }

        private void OnSessionExpire()
        {
            MessageBox mb = MessageBox.Instance;
            mb.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), () => Application.Quit(), MessageBox.ColorType.Blue);
            mb.Open(Localizing.Instance.GetValue("UI.LobbyErrors.Connection.Title"), Localizing.Instance.GetValue("UI.LobbyErrors.Connection.Out"));
        }

        private void OnCheckingServer()
        {
            DynamicInfo.MyInfo.Instance.CheckingServer = true;
            SceneManager.LoadScene("TitleScene");
        }

        public override Task RefreshConnection()
        {
            return Task.Delay(0);
        }
    }
}
