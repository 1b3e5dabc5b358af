using System;
using Newtonsoft.Json;

namespace Common.Locale {
    /// <summary>
    /// In JSON a locale text is its key as a string.
    /// </summary>
    public class LocaleJsonConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return objectType == typeof(LocaleType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            return new LocaleType((string)reader.Value);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            writer.WriteValue(((LocaleType)value).Key);
        }
    }
}
