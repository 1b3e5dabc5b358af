using Billing;
using Common.StaticInfo;
using Common.Types;
using Events;
using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Shop
{
    /// <summary>
    /// The shop's real-money products: a row per entry of the lobby's shop list that takes real
    /// money, named by the entry's Id, showing the store's price; its button buys the entry.
    /// </summary>
    public class ShopView : MonoBehaviour
    {
        [SerializeField] private Button _row;

        public void Init()
        {
            EventSystem.Instance.Register(this);
            FindObjectOfType<LobbyHandler>().ShopList();
        }

        private void OnDestroy()
        {
            EventSystem.Instance.Unregister(this);
        }

        /// <summary>
        /// The rows come first, so that prices a store sends at once find them.
        /// </summary>
        [Event(EventAttributeType.OnShopInfo)]
        public void OnShopInfo(OnShopInfoParam param)
        {
            foreach (var item in param.List)
            {
                if (!StaticInfoManager.Instance.ShopProductInfos[item.ProductId].UsablePayTypes.Contains(PaymentType.RealMoney))
                {
                    continue;
                }
                var row = Instantiate(_row, transform);
                row.name = item.Id.ToString();
                row.gameObject.SetActive(true);
                var id = item.Id;
                row.onClick.AddListener(() => BillingManager.Instance.BuyProduct(id));
            }
            BillingManager.Instance.InitializeProductList(param.List);
        }

        [Event(EventAttributeType.OnShopCashInfo)]
        public void OnShopCashInfo(OnShopCashInfoParam param)
        {
            foreach (var price in param.IdPrice)
            {
                transform.Find(price.Key + "/Price").GetComponent<Text>().text = price.Value;
            }
        }

        [Event(EventAttributeType.OnShopCashBuyFailed)]
        public void OnShopCashBuyFailed(OnShopCashBuyFailedParam param)
        {
            var messageBox = MessageBox.Instance;
            messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), null, MessageBox.ColorType.Blue);
            messageBox.Open(string.Empty, param.Message);
        }
    }
}
