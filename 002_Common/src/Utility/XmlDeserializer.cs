/*
 * Wraps one XmlSerializer, built for the type given at construction, and reuses it for every
 * Deserialize call, which returns a plain object.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Common.Utility {
    public class XmlDeserializer {
        readonly XmlSerializer _serializer;

        public XmlDeserializer(Type type) {
            _serializer = new XmlSerializer(type);
        }

        public object Deserialize(TextReader reader) {
            return _serializer.Deserialize(reader);
        }
    }
}
