/*
 * Base class for server responses: an error code, plus error text that starts empty.
 */
using Common;
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class DefaultResponseModel
    {
        public Types.LobbyErrors ErrorCode;
        public string ErrorText = string.Empty;
    }
}
