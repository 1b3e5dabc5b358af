/*
 * Speech lines as locale keys, one per Speech element in XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Locale;

namespace Common.StaticData {
    public partial class Talk {
        [XmlElement("Speech")]
        public List<LocaleType> Speech;
    }
}
