using DynamicInfo;
using Net.WWW;
using Net.WWW.Model;
using Types;
using UI2.Lobby;
using UnityEngine;

/// <summary>
/// The lobby scene's side of the lobby server: it sends the requests and its [HttpMessage] methods
/// take the replies.
/// </summary>
public class LobbyHandler : MonoBehaviour
{
    /// <summary>
    /// Logs in with this device, then asks for the player.
    /// </summary>
    public void EnterLobby()
    {
        WebClient.Instance.Request("/login", MessageData.Data("deviceId", SystemInfo.deviceUniqueIdentifier));
    }

    [HttpMessage("/login")]
    public void OnLogin(LoginResultModel result)
    {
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
        model.BestArenaPoint = info.BestArenaPoint;
        model.NumericPlayerInfo = info.PlayerInfo.NumericPlayerInfo;
        model.Battery = info.Battery;
        model.EmptyCube = info.EmptyCube;
        model.Achievement = info.Achievement;
        model.MissionClearList = info.CompletedMissions;
        Debug.Log(string.Format("Entered lobby : {0}, Gold {1}", info.PlayerInfo.Nickname, model.NumericPlayerInfo.Gold));
    }
}
