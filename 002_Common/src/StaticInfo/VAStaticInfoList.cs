/*
 * Loads string-keyed static records into the Infos dictionary, either from several XML files
 * listed in an index XML file or from one MessagePack binary file. Init selects the source; each
 * source method deserializes a list of records and passes each one to AddInfo. AddInfo calls
 * PreAddInfo, then inserts the record and collects its InfoType. A normal load rejects duplicate
 * keys, while a reload hands existing entries to the new record's Replace. Init must run before
 * lookups; a missing key is logged and the indexer returns null.
 */
namespace Common.StaticInfo
{
    using MessagePack;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.IO;
    using Common.StaticData;    
	using Common.Utility;    
	using Common.NLog;
    using Locale;
	using UnityEngine;
	
    public class VAStaticInfoList<Data_T> : IStaticInfo where Data_T : StringKeyWithInfoTypeData
    {
		Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly string _path;
        private string _subDir;
        private string _resourcePath;
        
        public List<string> InfoListPath = new List<string>();
        public HashSet<string> InfoTypes = new HashSet<string>();
		/// <summary>
		/// Holds the loaded records by Key; filled only through AddInfo.
		/// </summary>
		public Dictionary<string, Data_T> Infos = new Dictionary<string, Data_T>();
        private HashSet<string> _dirtyInfoTypes = new HashSet<string>();
        private JsonSerializerSettings settings = new JsonSerializerSettings();

        public VAStaticInfoList(string path, string subDir)
        {
            _path = path;
            _subDir = subDir;
            settings.Converters.Add(new LocaleJsonConverter());            
        }

        /// <summary>
        /// Logs a fatal message and returns null for an unknown key instead of throwing, so callers
        /// must check the result or call Exist first.
        /// </summary>
        public Data_T this[string key]
        {
            get
            {   
                if (Infos.ContainsKey(key) == false)
                {
                    _logger.Fatal(string.Format("StaticInfo {0} not found. Name : {1}", typeof(Data_T), key));
                    return null;
                }

                return Infos[key];
            }
        }

        public bool Exist(string key)
        {
            return Infos.ContainsKey(key);
        }

        public void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false)
        {
            _resourcePath = resourcePath;
            // Plain string concatenation, so any path separator must already be part of
            // resourcePath or _path.
            string path = resourcePath + _path;
            bool throwException = false;
            _logger.Debug(string.Format("Init: {0} {1} : {2}, {3} : {4}, {5} : {6}, {7} : {8}",
                typeof(Data_T).Name,
                "path",
                path,
                "isBinary",
                isBinary,
                "truncate",
                truncate,
                "isReload",
                isReload));
            try
            {
                // In XML mode the index file names each data file; InitFromFile is called with
                // truncate false, so the records of every listed file accumulate in one
                // dictionary.
                if (!isBinary)
                {
                    LoadInfoListPath(path);

					for (int i = 0; i < InfoListPath.Count; ++i)
					{
						InitFromFile(resourcePath, InfoListPath[i], false, isReload);
					}
                }
                else
                {
                    // Binary mode always clears existing records and loads as a normal, non-reload
                    // pass.
                    InitFromBinary(path, true, false);
                }
            }
            catch (FileNotFoundException e)
            {
                throwException = true;
                _logger.Fatal($"Resource not found : {path}. Exception Message : {e.Message}");
            }
            catch (System.NullReferenceException e)
            {
                throwException = true;
                _logger.Fatal(e.Message);
            }

            // Only FileNotFoundException and NullReferenceException are logged and converted to
            // ResourceLoadFailedException; other exceptions, such as a duplicate-key
            // ArgumentException, propagate unchanged.
            if (throwException)
                throw new ResourceLoadFailedException(path);
        }

        /// <summary>
        /// Replaces InfoListPath with the list of relative file paths deserialized from the index
        /// XML resource.
        /// </summary>
        public void LoadInfoListPath(string filePath)
        {
            try
            {
                var xml = FileUtil.LoadResource<TextAsset>(filePath);
                var ser = new XmlDeserializer(typeof(List<string>));
                using (var reader = new StringReader(xml.text))
                {
                    InfoListPath = (List<string>)ser.Deserialize(reader);
                }
            }
            catch (System.NullReferenceException)
            {
                throw;
            }
        }

        public void InitFromBinary(string filePath, bool truncate, bool isReload)
        {
            // Swaps the extension to load the binary resource, for example "Data/Buff.xml" becomes
            // "Data/Buff.bytes".
            filePath = filePath.Replace(".xml", ".bytes");
            filePath = filePath.Replace(".json", ".bytes");

            if (truncate)
                Infos.Clear();

            List<Data_T> infos = null;
            try
            {
                var text = FileUtil.LoadResource<TextAsset>(filePath);
                infos = MessagePackSerializer.Deserialize<List<Data_T>>(text.bytes);
            }
            catch (System.NullReferenceException)
            {
                throw;
            }

            if (infos != null)
            {
				foreach (var info in infos)
				{
					AddInfo(info, isReload);
				}
			}
        }

        /// <summary>
        /// Deserializes one XML file into a list of records and adds each one; a null list adds
        /// nothing.
        /// </summary>
        public void InitFromFile(string resourcePath, string infoPath, bool truncate, bool isReload)
        {
            string path = resourcePath + infoPath;
            if (truncate)
                Infos.Clear();
            
            List<Data_T> infos = null;
            try
            {
                var text = FileUtil.LoadResource<TextAsset>(path);   

                var infosDeserial = new XmlDeserializer(typeof(List<Data_T>));
                using (var reader = new StringReader(text.text))
                {
                    infos = (List<Data_T>)infosDeserial.Deserialize(reader);
                }
            }
            catch(System.NullReferenceException)
            {
                throw;
            }

            if (infos == null)
                return;
            foreach(var info in infos)
            {
                AddInfo(info, isReload);
            }
        }

        /// <summary>
        /// Hook that subclasses can override; it runs for every record before the key lookup, so it
        /// can adjust a record before insertion.
        /// </summary>
        virtual protected void PreAddInfo(Data_T info)
        {

        }

		private void AddInfo(Data_T info, bool isReload)
		{
			PreAddInfo(info);

			// On reload, an existing key keeps its stored object and calls the new record's
			// Replace with that object; InfoTypes is updated only when a key is new.
			if (isReload)
			{
				if (Infos.ContainsKey(info.Key))
				{
					info.Replace(Infos[info.Key]);
				}
				else
				{
					Infos.Add(info.Key, info);

					if (string.IsNullOrEmpty(info.InfoType) == false)
						InfoTypes.Add(info.InfoType);
				}
			} 
			else
			{
				// Dictionary.Add throws ArgumentException on a duplicate key; the duplicate is
				// logged with its key and the exception is rethrown, which stops the load.
				try
				{
					Infos.Add(info.Key, info);
					if (string.IsNullOrEmpty(info.InfoType) == false)
						InfoTypes.Add(info.InfoType);
				}
				catch (System.ArgumentException e)
				{
					_logger.Fatal("Duplicated key : " + info.Key + ", " + e);
					throw;
				}
			}

		}
    }
}
