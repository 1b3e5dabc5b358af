/*
 * Loads one table of ITableData items from a single resource into a dictionary keyed by each
 * item's Key. The resource is either JSON text wrapped in an items list or a MessagePack bare
 * list. Init picks the format, logs the request, and turns a missing file or a null dereference
 * into ResourceLoadFailedException; other failures, such as a duplicate key, pass through
 * unchanged. After loading, the indexer and Get throw StaticInfoNotFoundException for an absent
 * key, and IsExist tests without throwing. The truncate flag clears the table first, and isReload
 * merges into existing entries instead of rejecting repeated keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;
using Common.NLog;
using Common.StaticData;
using Common.Utility;
using Logger = Common.NLog.Logger;

namespace Common.StaticInfo {
    /// <summary>
    /// 테이블 단위로 파일을 분리하여 저장할 때 사용하는 데이터.
    /// </summary>
    /// <typeparam name="T1">Key</typeparam>
    /// <typeparam name="T2">구체 데이터 클래스</typeparam>
    public class StaticTableInfo<T1, T2> : IStaticTableInfo where T2 : ITableData<T1>, new() {
        Logger _logger = LogManager.GetCurrentClassLogger();

        protected Dictionary<T1, T2> Infos = new Dictionary<T1, T2>();

        readonly string _path;

        public StaticTableInfo(string path) {
            _path = path;
        }

        /// <summary>
        /// The indexer and Get behave alike. An absent key throws StaticInfoNotFoundException,
        /// whose constructor also logs at Fatal level.
        /// </summary>
        public T2 this[T1 key] {
            get {
                if (Infos.ContainsKey(key) == false) {
                    throw new StaticInfoNotFoundException<T2>(string.Format("Key : {0}", key));
                }

                return Infos[key];
            }
        }

        public T2 Get(T1 key) {
            if (Infos.ContainsKey(key) == false) {
                throw new StaticInfoNotFoundException<T2>(string.Format("Key : {0}", key));
            }

            return Infos[key];
        }


        public bool IsExist(T1 key) {
            return Infos.ContainsKey(key);
        }

        public void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false) {
            // Plain concatenation: root "Res/" and path "ActorTableInfo.json" give
            // "Res/ActorTableInfo.json".
            var path = resourcePath + _path;
            var hasFatal = false;

            _logger.Debug(string.Format("Init: {0} {1} : {2}, {3} : {4}, {5} : {6}, {7} : {8}",
                typeof(T2).Name,
                "path", path,
                "isBinary", isBinary,
                "truncate", truncate,
                "isReload", isReload)
            );

            try {
                if (isBinary) {
                    InitFromBinary(path, truncate, isReload);
                } else {
                    InitFromJson(path, truncate, isReload);
                }
            } catch (FileNotFoundException e) {
                hasFatal = true;
                _logger.Fatal(string.Format("Resource not found : {0}. Message : {1}", path, e.Message));
            } catch (NullReferenceException e) {
                hasFatal = true;
                _logger.Fatal(e.Message);
            }

            // Thrown after the catch blocks so the Fatal log entry is written first. Only the two
            // caught exception types lead here.
            if (hasFatal) {
                throw new ResourceLoadFailedException(path);
            }
        }


        public void InitFromJson(string filePath, bool truncate = true, bool isReload = false) {
            if (truncate) {
                Infos.Clear();
            }

            ListWrapper<T2> infos = null;

            try {
                // If the resource or its text is null, the dereference throws
                // NullReferenceException. The catch rethrows it for Init to report.
                using (var stringReader = new StringReader(FileUtil.LoadResource<TextAsset>(filePath).text)) {
                    infos = JsonConvert.DeserializeObject<ListWrapper<T2>>(stringReader.ReadToEnd());
                }
            } catch (NullReferenceException) {
                throw;
            }

            if (infos != null)
                foreach (var item in infos.items) {
                    // With isReload, a key already present keeps its stored object. The existing
                    // entry is passed to the new item's Replace, and only new keys are added.
                    // Without isReload, a repeated key throws, whether it repeats inside the file
                    // or matches an entry kept because truncate was false.
                    if (isReload) {
                        if (Infos.ContainsKey(item.Key))
                            item.Replace(Infos[item.Key]);
                        else
                            Infos.Add(item.Key, item);
                    } else {
                        if (Infos.ContainsKey(item.Key))
                            throw new Exception(string.Format("Already key {0} is exist, Type : {1}", item.Key,
                                typeof(T2).Name));
                        Infos.Add(item.Key, item);
                    }
                }
        }

        public void InitFromBinary(string filePath, bool truncate = true, bool isReload = false) {
            // Both extensions map to .bytes, so "Shop/ProductInfo.json" becomes
            // "Shop/ProductInfo.bytes". Replace acts on every occurrence in the path, not only the
            // ending.
            filePath = filePath.Replace(".xml", ".bytes");
            filePath = filePath.Replace(".json", ".bytes");

            if (truncate) {
                Infos.Clear();
            }

            List<T2> infos = null;

            try {
                // Expects a bare MessagePack list, not the items wrapper the JSON format uses.
                infos = MessagePackSerializer.Deserialize<List<T2>>(FileUtil.LoadResource<TextAsset>(filePath).bytes);
            } catch (NullReferenceException) {
                throw;
            }

            if (infos != null)
                foreach (var item in infos) {
                    if (isReload) {
                        if (Infos.ContainsKey(item.Key))
                            item.Replace(Infos[item.Key]);
                        else
                            Infos.Add(item.Key, item);
                    } else {
                        if (Infos.ContainsKey(item.Key))
                            throw new Exception(string.Format("Already key {0} is exist, Type : {1}", item.Key,
                                typeof(T2).Name));
                        Infos.Add(item.Key, item);
                    }
                }
        }
    }
}
