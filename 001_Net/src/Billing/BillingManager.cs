/*
 * Connects the game shop to Unity IAP: registers the products payable with real money, keeps the
 * localized price strings the store returns and broadcasts them as an event. BuyProduct hands a
 * purchase to the store; a successful store purchase sends its receipt to the game server and
 * stays pending until ConfirmProduct is called with the product id, which confirms it with the
 * store. Failures before or during purchase are reported through the event system. The static
 * store controller and extension provider together mark the store as initialized.
 */
using UnityEngine;
using System.Collections.Generic;
using Net.WWW.Model;
using DynamicInfo;
using Net.WWW;
using Events;
using UnityEngine.Purchasing;
using Common.StaticInfo;
using Utility;

namespace Billing
{
    class BillingManager : Utility.SingletonMonoBehaviour<BillingManager>, IStoreListener
    {
        static IStoreController _storeController;                          // Unity IAP 에서 제공하는 것
        static IExtensionProvider _extensionProvider;                       // Unity IAP 에서 제공하는 것

        private static readonly string GooglePlayProductId_Prefix = "kr.co.fenberix.capsulemon.";
        private static readonly string AppleAppStoreProductId_Prefix = "kr.co.fenberix.capsulemon.";

        // 5. 상품 ID : 로컬 가격 정보 dictionary 
        //  => Unity IAP 에서 받아지는 정보를 일단 대기했다가 사용.
        Dictionary<int, string> _idPrice = new Dictionary<int, string>();

        public override void Init()
        {
        }

        // 1. 스토어에 상품 정보 등록
        public void InitializeProductList(List<ShopListItem> shopList)
        {
            // Once initialized, the stored prices are sent again instead of reinitializing, so
            // listeners get the same event on every call.
            if(IsInitialized())
            {
                Debug.Log("IAP already Initialized");
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShopCashInfo, new OnShopCashInfoParam(_idPrice));

                return;
            }

	        Debug.Log("IAP InitilizePurchasing");

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());            // Unity IAP 에서 제공하는 것
            foreach (var shop in shopList)
            {
                // Products whose static info doesn't allow real-money payment are left out of the
                // store.
                if (!StaticInfoManager.Instance.ShopProductInfos[shop.ProductId].UsablePayTypes.Contains(Common.Types.PaymentType.RealMoney))
                    continue;

                // The store id is the shop entry's Id, not its ProductId; each platform's id is a
                // prefix plus this number, and GetId turns it back into the price key.
                var productId = shop.Id.ToString();
                Debug.Log("IAP Adding Product :" + productId);
                builder.AddProduct(productId, ProductType.Consumable, new IDs {
                    { GooglePlayProductId_Prefix + productId, GooglePlay.Name },
                    { AppleAppStoreProductId_Prefix + productId, AppleAppStore.Name },
                });
            }

	        // Initialization is asynchronous; the store answers through OnInitialized or
	        // OnInitializeFailed.
	        UnityPurchasing.Initialize(this, builder);                     // ==> OnInitialized
        }
	
        // 2. InitializeProductList() 결과
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
	        Debug.Log("IAP OnInitialized : PASS");

            _storeController = controller;
            _extensionProvider = extensions;

            // 4. Unity IAP 에서 제공하는 상품 정보 받아서 저장
            _idPrice.Clear();
            for (var i = 0; i < _storeController.products.all.Length; i++)
            {
                var p = _storeController.products.all[i];
                var id = GetId(p.definition.id);
                // Ids that aren't whole numbers all map to 0, so two of them would make Add throw
                // on the duplicate key.
                _idPrice.Add(id, p.metadata.localizedPriceString);

                Debug.Log(string.Format("[IAP Product] Id : {0}, Currency : {1}, Price : {2}"
                    , p.definition.id
                    , p.metadata.isoCurrencyCode
                    , p.metadata.localizedPriceString));
            }

            // 5. 상품 ID : 로컬 가격 정보 Dictionary 를 이벤트로 넘김
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShopCashInfo, new OnShopCashInfoParam(_idPrice));
        }
	
        // 3. 상품 정보 등록 실패 / 비정상
        public void OnInitializeFailed(InitializationFailureReason error)
        {
	        // Only logged; no event is sent, so listeners waiting for prices hear nothing.
	        Debug.Log("IAP OnInitializeFailed InitializationFailureReason:" + error);
        }

        public void BuyProduct(int productId)
        {
	        // Must match the id registered in InitializeProductList, which is the shop entry's Id
	        // as text.
	        string skuDefinition = productId.ToString();
            try
            {
                if (IsInitialized())
                {
                    Product p = _storeController.products.WithID(skuDefinition);
                    if (p != null)
                    {
                        // Checkout is logged whenever the product exists, even when it then turns
                        // out not to be purchasable.
                        Fabric.Answers.Answers.LogStartCheckout(p.metadata.localizedPrice, p.metadata.isoCurrencyCode, 1,
                            new Dictionary<string, object> { { "ProductId", p.definition.id } });
                    }

                    if (p != null && p.availableToPurchase)                                // availableToPurchase 사용가능 상품
                    {
                        Debug.Log(string.Format("IAP Request Purchasey: '{0}'", p.definition.id));
                        _storeController.InitiatePurchase(p);                       // Unity IAP 제공
                    }
                    else
                    {
                        Debug.Log("IAP BuyProduct: FAIL. Not purchasing product, either is not found or is not available for purchase");
                        // The message tells an unknown or unavailable product (-2) apart from an
                        // uninitialized store (-3).
                        SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShopCashBuyFailed, new OnShopCashBuyFailedParam(OnShopCashBuyFailedParam.ResultType.BeforePurchase, "Internal Error -2"));
                    }
                }
                else
                {
                    Debug.Log("IAP BuyProductID FAIL. Not initialized.");
                    SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShopCashBuyFailed, new OnShopCashBuyFailedParam(OnShopCashBuyFailedParam.ResultType.BeforePurchase, "Internal Error -3"));
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are only logged; no failure event is sent.
                Debug.Log("IAP BuyProductID: FAIL. Exception during purchase. " + e);
            }
        }


        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            Debug.Log(string.Format("IAP OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", i.definition.storeSpecificId, p));
            // Store-side failures use the same BeforePurchase result type, carrying the failure
            // reason as text.
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShopCashBuyFailed, new OnShopCashBuyFailedParam(OnShopCashBuyFailedParam.ResultType.BeforePurchase, p.ToString()));
        }

        // 스토어 구매 성공 -> Server에 구매 검증 요청!
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("IAP ProcessPurchase");

            // The receipt goes to the server for validation; ConfirmProduct is expected once the
            // server accepts it.
            WebClient.Instance.Request(
                "/player/{0}/shop/cashBuy",
                MessageData.Data("receipt", e.purchasedProduct.receipt),
                MyInfo.Instance.Pid);

            // NOTE: Complete 이면 OnPurchaseFailed함수가 호출되지않는 문제가 있었음.
            return PurchaseProcessingResult.Pending;
        }

        // 서버 검증 후 구매 확인 호출
        public void ConfirmProduct(int id)
        {
	        string productId = id.ToString();
	        for (int i = 0; i < _storeController.products.all.Length; i++)
            {
		        Product p = _storeController.products.all[i];
		        // Only the first match is confirmed; an id with no match does nothing and the
		        // purchase stays pending.
		        if(p.definition.id == productId)
		        {
			        Debug.Log("IAP BUY Product Complete : " + p.definition.id);

                    Fabric.Answers.Answers.LogPurchase(p.metadata.localizedPrice, p.metadata.isoCurrencyCode, true, p.metadata.localizedTitle, string.Empty, p.definition.id);

                    _storeController.ConfirmPendingPurchase(p);             // 구매확인을 보낸다.
			        break;
		        }
	        }
        }

        private bool IsInitialized()
        {
	        return _storeController != null && _extensionProvider != null;
        }

        private int GetId(string id)
        {
            int productId = 0;
            // Returns 0 for ids that aren't whole numbers, so failure can't be told apart from a
            // real id of 0.
            if(false == int.TryParse(id, out productId))
                return 0;

            return productId;
        }
    }
}
