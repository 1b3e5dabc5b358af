/*
 * Match queue responses. RegisterQueueResult carries only the match state. MatchingResult adds an
 * arena token, a game server URL, both players, and the account that takes the first turn.
 */
using System;
using Common;

namespace Net.WWW.Model
{
    [Serializable]
    public class RegisterQueueResult : DefaultResponseModel
    {
        public Types.EloMatchState MatchState;
    }

    [Serializable]
    public class MatchingResult : DefaultResponseModel
    {
        public Types.EloMatchState MatchState;
        public string ArenaToken;
        public string GameServerUrl;
        public DynamicInfo.SimplePlayerInfo Player1;
        public DynamicInfo.SimplePlayerInfo Player2;
        public long FirstTurnOidAccount;
    }
}
