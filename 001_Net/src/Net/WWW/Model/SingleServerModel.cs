/*
 * Response model holding one server URL plus the standard error fields.
 */
using Common;
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class SingleServerModel : DefaultResponseModel
    {
        public string ServerUrl;
    }
}
