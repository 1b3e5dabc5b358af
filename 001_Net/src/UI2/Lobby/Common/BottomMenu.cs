using Events;
using UI2.Lobby.Battle.View;
using UI2.Lobby.Craft;
using UI2.Lobby.Shop;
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
        [SerializeField] private Button _shopButton;
        [SerializeField] private ShopView _shop;

        private bool _isCraftReady;
        private bool _isShopReady;

        private void Awake()
        {
            _battleButton.onClick.AddListener(OnBattleButtonClick);
            _craftButton.onClick.AddListener(() => Move(SceneName.Craft));
            _shopButton.onClick.AddListener(() => Move(SceneName.Shop));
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
        /// The craft and shop screens show only under their own names and are set up the first
        /// time they show.
        /// </summary>
        private void Move(SceneName scene)
        {
            _craft.gameObject.SetActive(scene == SceneName.Craft);
            if (scene == SceneName.Craft && !_isCraftReady)
            {
                _isCraftReady = true;
                _craft.Init();
            }
            _shop.gameObject.SetActive(scene == SceneName.Shop);
            if (scene == SceneName.Shop && !_isShopReady)
            {
                _isShopReady = true;
                _shop.Init();
            }
        }
    }
}
