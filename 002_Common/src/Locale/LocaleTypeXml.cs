using System.Xml;
using System.Xml.Schema;

namespace Common.Locale {
    /// <summary>
    /// In XML a locale text is its key as the element's text, e.g. &lt;Header&gt;Mission.Header&lt;/Header&gt;.
    /// </summary>
    public partial class LocaleType {
        public string Key { get; set; }

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            Key = reader.ReadElementContentAsString();
        }

        public void WriteXml(XmlWriter writer) {
            writer.WriteString(Key);
        }
    }
}
