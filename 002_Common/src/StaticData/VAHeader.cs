using System;
using System.Xml.Serialization;
using Common.StaticInfo;

namespace Common.StaticData {
    /// <summary>
    /// Ids of a visual and an audio effect, written as attributes, e.g.
    /// &lt;HitEffectPath Visual="HitSpark" Audio="HitSound"/&gt;.
    /// </summary>
    [Serializable]
    public class VAHeader {
        [XmlAttribute]
        public string Visual;
        [XmlAttribute]
        public string Audio;

        /// <summary>
        /// The paths the ids stand for in the visual and audio effect lists; an id left out gives
        /// no path.
        /// </summary>
        public VAPathInfo GetValue() {
            var manager = StaticInfoManager.Instance;
            return new VAPathInfo {
                Visual = string.IsNullOrEmpty(Visual) ? null : manager.VisualEffectInfos[Visual]?.Path,
                Audio = string.IsNullOrEmpty(Audio) ? null : manager.AudioEffectInfos[Audio]?.Path
            };
        }
    }
}
