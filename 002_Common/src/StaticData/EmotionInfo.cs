using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData {
    /// <summary>
    /// The emotes of one summoner, keyed by the summoner's actor id.
    /// </summary>
    [Serializable]
    public class EmotionInfo : IntegerKeyData {
        [XmlElement("State")]
        public List<EmotionStateInfo> States = new List<EmotionStateInfo>();
    }
}
