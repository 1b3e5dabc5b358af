/*
 * Login response models. LoginResultModel carries the account id, device id, a session key with
 * its timestamp, and a notice string. NoticeModel holds a title and description for one system
 * language.
 */
using System;
using Common;

namespace Net.WWW.Model
{
    [Serializable]
    public class SessionKey
    {
        public string Key;
        public DateTime TimeStamp;
    }
    
    public class NoticeModel
    {
        public UnityEngine.SystemLanguage locale;

        public string title;

        public string desc;
    }

    [Serializable]
    public class LoginResultModel : DefaultResponseModel
    {
        public long oidAccount;
        public string deviceId;
        public SessionKey sessionKey;
        public string notice;
    }
}
