using Events;
using UI2.Lobby.Battle.View;
using UI2.Lobby.Craft;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Common
{
    /// <summary>
    /// The lobby's menu: its buttons, and OnMoveMenu from other screens, move between the lobby's
    /// screens. The battle button also shows the AI match popup.
    /// </summary>
    public class BottomMenu : MonoBehaviour
    {
        public enum SceneName
        {
            Battle,
            Craft,
            Shop
        }

        [SerializeField] private Button _battleButton;
        [SerializeField] private Button _craftButton;
        [SerializeField] private CraftManager _craft;

        private bool _isCraftReady;

        private void Awake()
        {
            _battleButton.onClick.AddListener(OnBattleButtonClick);
            _craftButton.onClick.AddListener(() => Move(SceneName.Craft));
            EventSystem.Instance.Register(this);
        }

        private void OnDestroy()
        {
            EventSystem.Instance.Unregister(this);
        }

        [Event(EventAttributeType.OnMoveMenu)]
        public void OnMoveMenu(OnMoveMenuParam param)
        {
            Move(param.Scene);
        }

        private void OnBattleButtonClick()
        {
            Move(SceneName.Battle);
            AIMatchPopup.Instance.OnShow();
        }

        /// <summary>
        /// The craft screen shows only under Craft and is set up the first time it shows.
        /// </summary>
        private void Move(SceneName scene)
        {
            _craft.gameObject.SetActive(scene == SceneName.Craft);
            if (scene == SceneName.Craft && !_isCraftReady)
            {
                _isCraftReady = true;
                _craft.Init();
            }
        }
    }
}
