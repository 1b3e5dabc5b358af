/*
 * Handles the session-level replies from the server. After authentication it stores the player id
 * and the local-to-server clock offset in shared state. It then builds the arena request that
 * matches the match type stored in the MyInfo singleton and sends it. A reconnect result either
 * re-identifies the player or reloads the game context. A closed session raises a lost-connection
 * event.
 */
using System;
using Dratavex.Network.Protocol;
using Net;
using UnityEngine;
using AuthResponse = Dratavex.Network.Protocol.AuthResponse;
using ReservedMatch = Dratavex.Network.Protocol.ReservedMatch;
using WhoAmI = Dratavex.Network.Protocol.WhoAmI;

namespace Game.Controllers
{
    public class SessionController
    {
        private readonly INetSender _sender;

        public SessionController(INetSender sender)
        {
            _sender = sender;
        }

        /// <summary>
        /// Runs when an AuthResponse arrives. The player id is stored first because every arena
        /// request built below reads it back from MyInfo.
        /// </summary>
        [Net.Dispatcher.BindMessage]
        public void OnSessionOpen(AuthResponse response)
        {
            Debug.Log($"Authroize Response : {response.ErrorCode}");

            Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid = response.Pid;

            // Seconds by which the local UTC clock is ahead of the server's binary-encoded time.
            // For example, local 12:00:05 against server 12:00:02 gives 3, and a clock that is
            // behind gives a negative value.
            var utcDiff = (float)(DateTime.UtcNow - DateTime.FromBinary(response.UtcServerTime)).TotalSeconds;
            // The offset is written only while the stored value is still zero within
            // float.Epsilon. Once a nonzero offset is set, later authentications keep it.
            if (Mathf.Abs(global::Controllers.FrameController.Instance.ServerUtcDiffSeconds) < float.Epsilon)
            {
                Debug.Log("Utc Diff Seconds : " + utcDiff);
                global::Controllers.FrameController.Instance.ServerUtcDiffSeconds = utcDiff;
            }

            // With an Unknown match type the handler logs and returns before any arena request is
            // built.
            if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.Unknown)
            {
                Debug.LogError($"Invalid ArenaMatchType. {Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType}");
                return;
            }

            // The branches are tested in order, so the exact values Single, SingleRanking, Easy2
            // and Reserved are matched before the Quick bit test below.
            Google.Protobuf.IMessage arenaMsg = null;
            if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.Single)
            {
                arenaMsg = new SingleMatch
                {
                    Pid = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid
                };
            }
            else if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.SingleRanking)
            {
                arenaMsg = new StartSingleArena
                {
                    Pid = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid,
                    MissionId = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.SelectedMissionId
                };
            }
            else if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.Easy2)
            {
                arenaMsg = new StartSingleArena
                {
                    Pid = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid,
                    MissionId = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.SelectedMissionId
                };
            }
            else if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.Reserved)
            {
                // A Reserved match needs the stored match info. Without it, only an error is
                // logged and no ReservedMatch is built.
                if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo != null)
                {
                    arenaMsg = new ReservedMatch
                    {
                        ArenaToken = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo.ArenaToken,
                        OidAccount1 = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo.Player1.oidAccount,
                        OidAccount2 = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo.Player2.oidAccount
                    };
                    // Clearing the info means a later authentication with the Reserved type takes
                    // the error branch instead of resending this token.
                    Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo = null;
                }
                else
                {
                    Debug.LogError("MatchResult is null.");
                }
            }
            else if ((Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType & Common.Types.ArenaMatchType.Quick) != 0)
            {
                // Quick is tested as a bit flag, so any remaining type with that bit set sends a
                // QuickMatch. The match type is sent whole, as an int.
                arenaMsg = new QuickMatch
                {
                    Pid = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid,
                    MatchType = (int)Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType
                };
            }
            else
            {
                Debug.LogError($"Invalid ArenaMatchType. {Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType}");
                return;
            }

            _sender.Send(arenaMsg, true);
        }

        /// <summary>
        /// A NeedAuth result resends the stored player id in a WhoAmI. Any other result reloads the
        /// context through GameManager.ReloadConext.
        /// </summary>
        [Net.Dispatcher.BindMessage]
        public void OnReconnected(ReconnectResult result)
        {
            Debug.Log($"Reconnect result : {result.Result}");

            if (result.Result == ReconnectResultType.NeedAuth)
            {
                var authMsg = new WhoAmI { Pid = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid };
                _sender.Send(authMsg, true);
                return;
            }

            GameManager.Instance.ReloadConext();
        }

        [Net.Dispatcher.BindMessage]
        public void OnSessionClosed(SessionClosed closed)
        {
            Debug.Log("Session closed.");
            // Only raises OnLostConnection with a new parameter object; the listeners of that
            // event decide the follow-up.
            Events.EventSystem.Instance.SendMessage(Events.EventAttributeType.OnLostConnection, 
                                                    new Events.OnLostConnectionParam());
        }
    }
}
