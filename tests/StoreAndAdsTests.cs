/*
 * These tests drive the lobby UI through GameHost to check the cash shop and the rewarded-ad flows
 * end to end. Replies is registered with EventSystem so that its [Event] methods record the last
 * shop event parameters. The helpers click buttons by path, read and dismiss the message box, and
 * search the lobby's request log for a player API. The Engine collection keeps these tests from
 * running in parallel with other tests in that collection.
 */
using System.Collections.Generic;
using System.Linq;
using Bgm;
using DynamicInfo;
using Events;
using Fabric.Answers;
using UI2.Common;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class StoreAndAdsTests
{
    public class Replies
    {
        /// <summary>
        /// Both fields stay null until the matching event arrives; the test reads them to see how a
        /// purchase ended.
        /// </summary>
        public OnShopCashInfoParam CashInfo;
        public OnShopCashBuyFailedParam Failed;

        [Event(EventAttributeType.OnShopCashInfo)]
        public void OnShopCashInfo(OnShopCashInfoParam param)
        {
            CashInfo = param;
        }

        [Event(EventAttributeType.OnShopCashBuyFailed)]
        public void OnShopCashBuyFailed(OnShopCashBuyFailedParam param)
        {
            Failed = param;
        }
    }

    private readonly Replies _replies = new Replies();

    private static void Click(string path)
    {
        // Splitting into at most two parts keeps deeper paths whole: "Shop/1/Price" becomes "Shop"
        // and "1/Price", and Transform.Find accepts the second part as a path.
        var names = path.Split(new[] { '/' }, 2);
        GameObject.Find(names[0]).transform.Find(names[1]).GetComponent<Button>().onClick.Invoke();
    }

    private static string MessageAndClose()
    {
        var message = MessageBox.Instance.transform.Find("Message").GetComponent<Text>().text;
        // Clicking the first button in the box dismisses it, so a later wait on activeSelf sees a
        // new message.
        MessageBox.Instance.GetComponentInChildren<Button>().onClick.Invoke();
        return message;
    }

    private static bool Requested(string api)
    {
        // The api argument is a format string whose {0} is filled with the current player id.
        return GameHost.Lobby.Requests.Any(r => r.Key == string.Format(api, MyInfo.Instance.Pid));
    }

    /// <summary>
    /// The stand-in store must stay unpaid before the test gives it prices: its controller is
    /// static, so both halves run in this one test, unpaid first.
    /// </summary>
    [Fact]
    public void TheStoreNeverInitialisesAndATestStorePurchaseIsRefusedByTheLobby()
    {
        GameHost.EnterLobby();
        var jewel = LobbyModel.Instance.NumericPlayerInfo.Jewel;
        EventSystem.Instance.Register(_replies);
        Click("BottomMenu/Shop");
        var shop = GameObject.Find("Shop").transform;
        // Shop items are created asynchronously, so the test steps the host until product 1
        // appears.
        GameHost.StepUntil(() => shop.Find("1") != null);
        Assert.Null(shop.Find("2"));
        Click("Shop/1");
        // Without store prices the purchase fails before any payment, so the lobby gets no cashBuy
        // request.
        Assert.Equal(OnShopCashBuyFailedParam.ResultType.BeforePurchase, _replies.Failed.Type);
        Assert.Equal("Internal Error -3", MessageAndClose());
        Assert.Null(_replies.CashInfo);
        Assert.False(Requested("/player/{0}/shop/cashBuy"));

        // The prices are static, so the finally block clears them even if the wait throws.
        UnityPurchasing.TestOnlyStorePrices = new Dictionary<string, decimal> { { "1", 0.99m }, { "2", 1.99m } };
        try
        {
            GameHost.EnterLobby();
            Click("BottomMenu/Shop");
            GameHost.StepUntil(() => _replies.CashInfo != null);
        }
        finally
        {
            UnityPurchasing.TestOnlyStorePrices = null;
        }
        // Only id 1 is reported, although prices were given for both 1 and 2.
        Assert.Equal(new[] { 1 }, _replies.CashInfo.IdPrice.Keys);
        Assert.Equal("$0.99", GameObject.Find("Shop").transform.Find("1/Price").GetComponent<Text>().text);
        Click("Shop/1");
        // Each recorded analytics call is an array whose first item is the event name.
        Assert.Contains(Answers.Calls, c => (string)c[0] == "LogStartCheckout" && (decimal)c[1] == 0.99m);
        // The failure now comes after the purchase, once the lobby has refused the receipt.
        GameHost.StepUntil(() => _replies.Failed.Type == OnShopCashBuyFailedParam.ResultType.AfterPurchase);
        // Unregistering stops this instance from recording events in later steps.
        EventSystem.Instance.Unregister(_replies);
        Assert.Equal("InvalidRequest", MessageAndClose());
        // The receipt is read from the body of the last cashBuy request sent to the lobby.
        var receipt = (string)GameHost.Lobby.Requests.Last(r => r.Key == string.Format("/player/{0}/shop/cashBuy", MyInfo.Instance.Pid)).Value["receipt"];
        Assert.StartsWith("test-receipt:", receipt);
        Assert.EndsWith(".1", receipt);
        Assert.DoesNotContain(Answers.Calls, c => (string)c[0] == "LogPurchase");

        // Entering the lobby again reloads player info, so an unchanged jewel count shows nothing
        // was credited.
        GameHost.EnterLobby();
        Assert.Equal(jewel, LobbyModel.Instance.NumericPlayerInfo.Jewel);
    }

    [Fact]
    public void ARewardedAdNeverLoadsSoTheMusicComesBackAndTheLobbyShowsTheFailure()
    {
        GameHost.EnterLobby();
        // As if an ad had opened: the stand-in never opens one.
        GameManager.Instance.UserConfig.BgmVolume = 0.8f;
        // The volume was set to 0.8 before muting, so the assertion below can tell whether it was
        // restored.
        BgmManager.Instance.Mute();

        GameObject.Find("AdsButton").GetComponent<Button>().onClick.Invoke();
        // The ad failure arrives asynchronously, so the host is stepped until the message box
        // shows.
        GameHost.StepUntil(() => MessageBox.Instance.gameObject.activeSelf);

        Assert.Equal("No fill", MessageAndClose());
        Assert.Equal(0.8f, GameManager.Instance.UserConfig.BgmVolume);
        // A failed ad must not ask the lobby for a reward.
        Assert.False(Requested("/player/{0}/ads/reward"));
    }
}
