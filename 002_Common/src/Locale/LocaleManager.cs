using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Common.Utility;

namespace Common.Locale {
    /// <summary>
    /// Texts by key, read on first use from Locale/Locale.json under the Resources folder, a JSON
    /// object of key and text pairs.
    /// </summary>
    public sealed class LocaleManager {
        static readonly LocaleManager _instance = new LocaleManager();

        Dictionary<string, string> _texts;

        LocaleManager() {
        }

        public static LocaleManager Instance {
            get { return _instance; }
        }

        /// <summary>
        /// A key with no text gives the key itself.
        /// </summary>
        public string Get(LocaleType locale) {
            if (_texts == null) {
                _texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(
                    FileUtil.LoadResource<TextAsset>("Locale/Locale.json").text);
            }

            string text;
            return _texts.TryGetValue(locale.Key, out text) ? text : locale.Key;
        }
    }
}
