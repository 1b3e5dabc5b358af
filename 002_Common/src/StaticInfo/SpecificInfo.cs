using System;
using System.IO;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;
using Common.NLog;
using Common.Utility;

namespace Common.StaticInfo {
    /// <summary>
    /// One object read from one file: XML whose root is the class, a bare JSON object, or in
    /// binary mode MessagePack beside it with a .bytes extension.
    /// </summary>
    public class SpecificInfo<T> : ISpecificInfo {
        Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        T _info;

        readonly string _path;

        public SpecificInfo(string path) {
            _path = path;
        }

        public T Get() {
            return _info;
        }

        /// <summary>
        /// A missing file becomes ResourceLoadFailedException naming the path. On reload the new
        /// values are copied into the loaded object.
        /// </summary>
        public void Init(string resourcePath, bool isBinary = false, bool isReload = false) {
            var path = resourcePath + _path;
            T info;

            try {
                if (isBinary) {
                    var bytesPath = path.Replace(".xml", ".bytes").Replace(".json", ".bytes");
                    info = MessagePackSerializer.Deserialize<T>(FileUtil.LoadResource<TextAsset>(bytesPath).bytes);
                } else if (path.EndsWith(".json")) {
                    info = JsonConvert.DeserializeObject<T>(FileUtil.LoadResource<TextAsset>(path).text);
                } else {
                    using (var reader = new StringReader(FileUtil.LoadResource<TextAsset>(path).text)) {
                        info = (T)new XmlDeserializer(typeof(T)).Deserialize(reader);
                    }
                }
            } catch (NullReferenceException e) {
                _logger.Fatal(string.Format("Resource not found : {0}. Message : {1}", path, e.Message));
                throw new ResourceLoadFailedException(path);
            }

            if (isReload && _info != null) {
                info.Replace(_info);
            } else {
                _info = info;
            }
        }
    }
}
