using System;
using System.Collections.Generic;
using System.IO;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;
using Common.NLog;
using Common.StaticData;
using Common.Utility;

namespace Common.StaticInfo {
    /// <summary>
    /// Rows of one file keyed by each row's Key. The file is an XML list, a JSON object holding an
    /// items list, or in binary mode a MessagePack list beside it with a .bytes extension.
    /// </summary>
    public class StaticInfo<TKey, TValue> : IStaticInfo where TValue : IStaticData<TKey> {
        Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        protected Dictionary<TKey, TValue> Infos = new Dictionary<TKey, TValue>();

        readonly string _path;

        public StaticInfo(string path) {
            _path = path;
        }

        /// <summary>
        /// Returns null for a missing key, after logging it, so callers must null-check or call
        /// Exist first.
        /// </summary>
        public TValue this[TKey key] {
            get {
                TValue info;
                if (Infos.TryGetValue(key, out info) == false) {
                    _logger.Fatal(string.Format("StaticInfo {0} not found. Key : {1}", typeof(TValue), key));
                }

                return info;
            }
        }

        public bool Exist(TKey key) {
            return Infos.ContainsKey(key);
        }

        public List<TValue> GetList() {
            return new List<TValue>(Infos.Values);
        }

        /// <summary>
        /// A missing file becomes ResourceLoadFailedException naming the path. On reload a row
        /// whose key is already loaded is copied into the stored row; otherwise a repeated key
        /// throws.
        /// </summary>
        public void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false) {
            var path = resourcePath + _path;
            List<TValue> infos = null;

            try {
                if (isBinary) {
                    var bytesPath = path.Replace(".xml", ".bytes").Replace(".json", ".bytes");
                    infos = MessagePackSerializer.Deserialize<List<TValue>>(FileUtil.LoadResource<TextAsset>(bytesPath).bytes);
                } else if (path.EndsWith(".json")) {
                    infos = JsonConvert.DeserializeObject<ListWrapper<TValue>>(FileUtil.LoadResource<TextAsset>(path).text).items;
                } else {
                    using (var reader = new StringReader(FileUtil.LoadResource<TextAsset>(path).text)) {
                        infos = (List<TValue>)new XmlDeserializer(typeof(List<TValue>)).Deserialize(reader);
                    }
                }
            } catch (NullReferenceException e) {
                _logger.Fatal(string.Format("Resource not found : {0}. Message : {1}", path, e.Message));
                throw new ResourceLoadFailedException(path);
            }

            if (truncate) {
                Infos.Clear();
            }

            foreach (var info in infos) {
                PreAddInfo(info);
                if (isReload && Infos.ContainsKey(info.Key)) {
                    info.Replace(Infos[info.Key]);
                } else {
                    if (Infos.ContainsKey(info.Key))
                        throw new Exception(string.Format("Already key {0} is exist, Type : {1}", info.Key,
                            typeof(TValue).Name));
                    Infos.Add(info.Key, info);
                }
            }
        }

        /// <summary>
        /// Runs on every row read, before it is added or copied into the stored row.
        /// </summary>
        protected virtual void PreAddInfo(TValue info) {
        }
    }
}
