/*
 * Holds a locale key and resolves its text through the shared LocaleManager, with JSON handled by
 * LocaleJsonConverter.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Common.Locale
{
    [Serializable()]
    [JsonConverter(typeof(LocaleJsonConverter))]
    public partial class LocaleType : IXmlSerializable
    {
        public LocaleType()
        {
            Key = string.Empty;
        }

        public LocaleType(string key)
        {
            Key = key;
        }

        public string GetValue()
        {
            // Looks the text up again on every call, because nothing is cached here.
            return LocaleManager.Instance.Get(this);
        }
    }
}
