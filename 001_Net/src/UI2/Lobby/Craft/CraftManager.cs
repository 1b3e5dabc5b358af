/*
 * Runs the lobby cube-crafting flow. MakeCube(int) checks the player's empty cubes, battery, gold
 * and elixir against the chosen level's cost. If nothing is short, it asks the lobby handler to
 * craft. Otherwise it shows a buy box priced in jewels for the whole shortfall, and accepting that
 * box runs the second MakeCube overload. Server results come back through the [Event] handlers
 * registered in Init, which show errors or play CraftMotion animations. Init must run before any
 * request, and _amountLevel and _needJewel carry state from the resource check to the buy-box
 * callback.
 */
using System;
using Common;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using DG.Tweening;
using Events;
using Types;
using UnityEngine;
using UnityEngine.Purchasing;
using UI2.Common;
using UI2.Lobby.Common;
using Utility;
using String = Common.Utility.String;

namespace UI2.Lobby.Craft
{
    public class CraftManager : MonoBehaviour
    {
        //--------------------------------------------------------------------------------------------------------------
        private CraftView _view;
        private CraftMotion _motion;
        private LobbyHandler _lobbyHandler;
        /// <summary>
        /// Level from the last MakeCube(int) call, reused when the jewel purchase is confirmed.
        /// </summary>
        private int _amountLevel;
        /// <summary>
        /// Jewel total for the last shortfall, summed over every missing resource and compared with
        /// the player's jewels on confirm.
        /// </summary>
        private int _needJewel;
        public Action OnCloseButtonClick;

        //--------------------------------------------------------------------------------------------------------------
        // Unity methods
        private void Awake()
        {
        }

        /// <summary>
        /// Resolves the scene's LobbyHandler and the sibling view and motion components, then
        /// registers so the [Event] methods below receive messages.
        /// </summary>
        public void Init()
        {
            _lobbyHandler = FindObjectOfType<LobbyHandler>();
            _view = GetComponent<CraftView>();
            _motion = GetComponent<CraftMotion>();

            _view.Init();
            _motion.Init();
            EventSystem.Instance.Register(this);
        }

        public void OnDestroy()
        {
            // Matches the Register in Init so a destroyed object receives no further events.
            EventSystem.Instance.Unregister(this);
        }

        //--------------------------------------------------------------------------------------------------------------
        public void MakeCube(int amountLevel)
        {
            _amountLevel = amountLevel;

            // Cost row whose Level equals the requested level; its Gold and Elixir are read below.
            var consumeElixirInfo = StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.Find(x => x.Level == amountLevel);

            // jewel 충전 팝업 처리
            var errorCode = "";
            // Reset on each call so a previous shortfall's cost does not carry over.
            _needJewel = 0;

            if (LobbyModel.Instance.EmptyCube.count == 0)
            {
                errorCode += (errorCode == string.Empty ? string.Empty : "\n") + Localizing.Instance.GetValue("NotEnough.TimeCube");
                _needJewel += StaticInfoManager.Instance.GameLogicInfo.Numerics.EmptyCubeJewelCost;
            }

            if (LobbyModel.Instance.Battery.count == 0)
            {
                errorCode += (errorCode == string.Empty ? string.Empty : "\n") + string.Format(Localizing.Instance.GetValue("NotEnough.Battery"));

                // Cost scales with the time left until the next battery charge. For example, with
                // a 600 s interval and 250 s since lastReceive, 350 s remain; with 60 s units that
                // is ceil(5.83) = 6 units. If the charge time has already passed, the remaining
                // time is zero or negative, and Max(1, …) still bills one unit.
                var pivot = LobbyModel.Instance.Battery.lastReceive.AddSeconds(StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryChargeIntervalSecond);
                int remainingSeconds = (int)(pivot - DateTime.UtcNow).TotalSeconds;
                // Clamped to at least 1 so the division below never divides by zero.
                int dividedValue = Mathf.Max(1, StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryJewelCostUnitSecond);
                int remainUnit = Mathf.CeilToInt((float) remainingSeconds / (float) dividedValue);

                _needJewel += Mathf.Max(1, remainUnit) * StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryJewelCostForUnit;
            }

            if (consumeElixirInfo.Gold > LobbyModel.Instance.NumericPlayerInfo.Gold)
            {
                int requireGold = consumeElixirInfo.Gold - LobbyModel.Instance.NumericPlayerInfo.Gold;
                errorCode += (errorCode == string.Empty ? string.Empty : "\n") + string.Format(Localizing.Instance.GetValue("NotEnough.Gold"), requireGold);
                // The gold shortfall is converted at the exchange rate and rounded up. For
                // example, 150 gold at 0.1 costs 15 jewels.
                _needJewel += Mathf.CeilToInt(requireGold * StaticInfoManager.Instance.GameLogicInfo.Numerics.GoldJewelExchange);
            }

            if (consumeElixirInfo.Elixir > LobbyModel.Instance.NumericPlayerInfo.Elixir)
            {
                int requrieElixir = consumeElixirInfo.Elixir - LobbyModel.Instance.NumericPlayerInfo.Elixir;
                errorCode += (errorCode == string.Empty ? string.Empty : "\n") + string.Format(Localizing.Instance.GetValue("NotEnough.Elixir"), requrieElixir);
                _needJewel += Mathf.CeilToInt(requrieElixir * StaticInfoManager.Instance.GameLogicInfo.Numerics.ElixirJewelExchange);
            }

            // Any shortfall opens the buy box. With none, the handler crafts without jewel payment
            // (false).
            if (errorCode != string.Empty)
            {
                // Jewel로 구매
                var buyMessageBox = BuyMessageBox.OnShow();
                // Button labelled with the jewel total. A click confirms the purchase through the
                // overload with JemCube.
                buyMessageBox.AddButton( _needJewel.ToString(), PaymentType.JemCube).onClick.AddListener(() =>
                {
                    MakeCube(buyMessageBox, PaymentType.JemCube);
                });
                
                buyMessageBox.OnSetMessage(
                    Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughWindow.Title"), 
                    Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughWindow.Description") + "\n" + errorCode);
            }
            else
            {
                _lobbyHandler.MakeCube(_amountLevel, false);
            }
        }

        /// <summary>
        /// Closes the buy box first. If the player's jewels are below _needJewel, it offers a shop
        /// jump; otherwise it requests crafting of _amountLevel paid with jewels (true). It does
        /// not recheck the other resources.
        /// </summary>
        public void MakeCube(BuyMessageBox buyMessageBox, PaymentType type)
        {
            buyMessageBox.OnReqestDestroy();
            
            if (_needJewel > LobbyModel.Instance.NumericPlayerInfo.Jewel)
            {
                var messageBox = MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Button.Shop"),
                    GotoShop, MessageBox.ColorType.Blue);
                
                messageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Title"),
                    Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Description"));
            }
            else
            {
                _lobbyHandler.MakeCube(_amountLevel, true);
            }
        }

        private void GotoShop()
        {
            // Broadcasts a menu move to the Shop scene; the move itself is handled by whoever
            // listens for OnMoveMenu.
            EventSystem.Instance.SendMessage(EventAttributeType.OnMoveMenu,
                new OnMoveMenuParam(UI2.Lobby.Common.BottomMenu.SceneName.Shop, 2));
        }
            
            
        [Event(EventAttributeType.OnMakeCube)]
        public void OnMakeCube(OnMakeCubeParam param)
        {
            // A failure shows a message box with a red OK button. Error codes other than the three
            // listed leave the message empty.
            if (param.ErrorCode != LobbyErrors.Success)
            {
                string errorMessage = string.Empty;
                
                switch (param.ErrorCode) {
                    case LobbyErrors.NotEnoughGold: errorMessage = Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughGold"); break;
                    case LobbyErrors.NotEnoughBattery: errorMessage = Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughHyperCube"); break;
                    case LobbyErrors.NotEnoughElixir: errorMessage = Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughElixir"); break;
                }

                var messageBox = MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.GetValue("UI.MessageBox.OK"), null, MessageBox.ColorType.Red);
                messageBox.Open(string.Empty, errorMessage);
                return;
            } 
            
            // On success, plays the craft animation with the server result and marks in the model
            // that a cube was crafted.
            _motion.MakeCube(param.Result);
            LobbyModel.Instance.IsCraftCube = true;
        }

        /// <summary>
        /// Only sends the request; the animation runs when OnOpenCube arrives.
        /// </summary>
        public void RequestOpenCube()
        {
            _lobbyHandler.OpenCube();
        }

        [Event(EventAttributeType.OnOpenCube)]
        public void OnOpenCube(OnOpenCubeParam param)
        {
            _motion.OnOpenCube();
        }

        [Event(EventAttributeType.OnChangeArenaPoint)]
        public void OnChangeArenaPoint(OnChangeArenaPointParam param)
        {
            // Refreshes the view whenever arena points change.
            _view.OnChangeArenaPoint();
        }
    }
}
