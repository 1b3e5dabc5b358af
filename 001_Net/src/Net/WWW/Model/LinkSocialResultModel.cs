/*
 * Response model holding a link flag, player id, device id and level.
 */
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class LinkSocialResultModel : DefaultResponseModel
    {
        public bool link;
        public string playerId;
        public string deviceId;
        public int level;
    }
}
