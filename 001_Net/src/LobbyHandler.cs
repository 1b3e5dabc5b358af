/*
 * Runs the lobby's exchange with the server. The public methods send requests through WebClient,
 * with the local player's Pid filled into the path. Each reply comes to the method whose
 * HttpMessage path matches it; that method copies the result into LobbyModel or MyInfo and raises
 * an event for the UI. Login has to come first, because its reply stores the Pid and session key
 * that the other requests use, and then asks for the player. Work from other threads goes in
 * through AddQueue and runs in Update.
 */
using System;
using System.Collections.Concurrent;
using Billing;
using DynamicInfo;
using Events;
using Net.WWW;
using Net.WWW.Model;
using Types;
using UI2.Common;
using UI2.Lobby;
using UnityEngine;

/// <summary>
/// The lobby scene's side of the lobby server: it sends the requests and its [HttpMessage] methods
/// take the replies.
/// </summary>
public class LobbyHandler : MonoBehaviour
{
    /// <summary>
    /// AddQueue fills this from any thread and only Update empties it, so the actions run on the
    /// Unity main thread; the concurrent queue lets enqueue and dequeue happen on different threads
    /// at once.
    /// </summary>
    private readonly ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();
    /// <summary>
    /// The level of the last MakeCube request, kept because the make reply carries only the grade;
    /// OnMakeCube puts it on the new cube.
    /// </summary>
    private int _makeCubeLevel;

    /// <summary>
    /// Runs the action on the main thread in the next frame; callable from any thread.
    /// </summary>
    public void AddQueue(Action action)
    {
        _queue.Enqueue(action);
    }

    private void Update()
    {
        // Drains the whole queue each frame, so an action that queues another one sees it run in
        // this same loop.
        while (_queue.TryDequeue(out var action))
        {
            action();
        }
    }

    /// <summary>
    /// Logs in with this device, then asks for the player.
    /// </summary>
    public void EnterLobby()
    {
        // The reply goes to OnLogin, which sets the Pid that every /player/{0} request below
        // needs.
        WebClient.Instance.Request("/login", MessageData.Data("deviceId", SystemInfo.deviceUniqueIdentifier));
    }

    /// <summary>
    /// With payWithJewel the lobby takes jewels for whatever the player lacks.
    /// </summary>
    public void MakeCube(int amountLevel, bool payWithJewel)
    {
        _makeCubeLevel = amountLevel;
        WebClient.Instance.Request("/player/{0}/cube/make", MessageData.Data("level", amountLevel, "jewel", payWithJewel), MyInfo.Instance.Pid);
    }

    /// <summary>
    /// Opens the oldest made cube.
    /// </summary>
    public void OpenCube()
    {
        WebClient.Instance.Request("/player/{0}/cube/open", MessageData.Data(), MyInfo.Instance.Pid);
    }

    /// <summary>
    /// Asks for the shop's list.
    /// </summary>
    public void ShopList()
    {
        WebClient.Instance.Request("/player/{0}/shop/list", MessageData.Data(), MyInfo.Instance.Pid);
    }

    public void _OnAdClosed()
    {
        EventSystem.Instance.SendMessage(EventAttributeType.OnCloseAds, new EventParamType());
    }

    /// <summary>
    /// Shows the message in a box with an empty title and one OK button with no callback.
    /// </summary>
    public void _OnFailToLoadAd(string message)
    {
        var messageBox = MessageBox.Instance;
        messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), null, MessageBox.ColorType.Blue);
        messageBox.Open(string.Empty, message);
    }

    [HttpMessage("/login")]
    public void OnLogin(LoginResultModel result)
    {
        // On failure nothing is stored and no player request follows, so the Pid and session key
        // keep their earlier values.
        if (result.ErrorCode != LobbyErrors.Success)
        {
            Debug.LogError("Login failed : " + result.ErrorCode);
            return;
        }

        Debug.Log("Logged in, Pid : " + result.oidAccount);
        MyInfo.Instance.Pid = result.oidAccount;
        WebClient.Instance.SessionKey = result.sessionKey.Key;
        WebClient.Instance.Request("/player/{0}", MessageData.Data(), result.oidAccount);
    }

    [HttpMessage("/player/{0}")]
    public void OnPlayerInfo(LoginInfoModel info)
    {
        if (info.ErrorCode != LobbyErrors.Success)
        {
            Debug.LogError("Player info failed : " + info.ErrorCode);
            return;
        }

        MyInfo.Instance.Playerinfo = info.PlayerInfo;
        var model = LobbyModel.Instance;
        model.ArenaPoint = info.ArenaPoint;
        model.BestArenaPoint = info.BestArenaPoint;
        model.NumericPlayerInfo = info.PlayerInfo.NumericPlayerInfo;
        model.Battery = info.Battery;
        model.EmptyCube = info.EmptyCube;
        model.Achievement = info.Achievement;
        model.Cubes = info.Cubes;
        model.MonsterList = info.MonsterList;
        model.MissionClearList = info.CompletedMissions;
        Debug.Log(string.Format("Entered lobby : {0}, Gold {1}", info.PlayerInfo.Nickname, model.NumericPlayerInfo.Gold));
        // Raised after LobbyModel is filled, so listeners read the new arena points.
        EventSystem.Instance.SendMessage(EventAttributeType.OnChangeArenaPoint, new OnChangeArenaPointParam());
    }

    /// <summary>
    /// The reply has no battery count, so a made cube asks for the battery after.
    /// </summary>
    [HttpMessage("/player/{0}/cube/make")]
    public void OnMakeCube(MakeCubeResultModel result)
    {
        if (result.ErrorCode == LobbyErrors.Success)
        {
            var model = LobbyModel.Instance;
            model.NumericPlayerInfo = result.NumericPlayerInfo;
            model.EmptyCube.count = result.EmptyCubeCount;
            model.Cubes.Add(new CubeModel { Grade = result.Result, Level = _makeCubeLevel });
            WebClient.Instance.Request("/player/{0}/battery", MessageData.Data(), MyInfo.Instance.Pid);
        }
        // Sent on failure too, with the error code, so the UI can answer either way.
        EventSystem.Instance.SendMessage(EventAttributeType.OnMakeCube, new OnMakeCubeParam { ErrorCode = result.ErrorCode, Result = result.Result });
    }

    [HttpMessage("/player/{0}/cube/open")]
    public void OnOpenCube(OpenCubeResultModel result)
    {
        if (result.ErrorCode == LobbyErrors.Success)
        {
            var model = LobbyModel.Instance;
            // Cubes are opened oldest first, so the one removed is at index 0, matching the
            // request in OpenCube.
            model.Cubes.RemoveAt(0);
            // Rewards merge into MonsterList by Id: with a held monster of Id 5 and Count 2, a
            // reward of Id 5 and Count 3 makes Count 5; an unknown Id adds the reward object
            // itself.
            foreach (var reward in result.RewardList)
            {
                var monster = model.MonsterList.Find(m => m.Id == reward.Id);
                if (monster == null)
                {
                    model.MonsterList.Add(reward);
                }
                else
                {
                    monster.Count += reward.Count;
                }
            }
        }
        EventSystem.Instance.SendMessage(EventAttributeType.OnOpenCube, new OnOpenCubeParam { ErrorCode = result.ErrorCode, RewardList = result.RewardList });
    }

    [HttpMessage("/player/{0}/battery")]
    public void OnBattery(BatteryModel battery)
    {
        if (battery.ErrorCode == LobbyErrors.Success)
        {
            // A failed reply leaves the old battery in place and raises nothing.
            LobbyModel.Instance.Battery = battery;
        }
    }

    [HttpMessage("/player/{0}/shop/list")]
    public void OnShopList(ShopListResponseModel result)
    {
        if (result.ErrorCode != LobbyErrors.Success)
        {
            Debug.LogError("Shop list failed : " + result.ErrorCode);
            return;
        }

        EventSystem.Instance.SendMessage(EventAttributeType.OnShopInfo, new OnShopInfoParam { List = result.List });
    }

    /// <summary>
    /// The lobby's answer to a store receipt: a purchase it verified is confirmed to the store.
    /// </summary>
    [HttpMessage("/player/{0}/shop/cashBuy")]
    public void OnCashBuy(ShopBuyResponseModel result)
    {
        if (result.ErrorCode != LobbyErrors.Success)
        {
            // AfterPurchase marks a failure the lobby reported after the store purchase, with the
            // error code as text.
            EventSystem.Instance.SendMessage(EventAttributeType.OnShopCashBuyFailed, new OnShopCashBuyFailedParam(OnShopCashBuyFailedParam.ResultType.AfterPurchase, result.ErrorCode.ToString()));
            return;
        }

        LobbyModel.Instance.NumericPlayerInfo = result.NumericPlayerInfo;
        // Confirmed to the store only after the lobby succeeded and the player's numbers were
        // updated.
        BillingManager.Instance.ConfirmProduct(result.ListId);
    }
}
