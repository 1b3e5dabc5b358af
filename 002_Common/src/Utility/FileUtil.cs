using System.IO;

namespace Common.Utility {
    public static class FileUtil {
        /// <summary>
        /// Loads a resource by its path under the Resources folder; the engine names resources
        /// without their extension. Returns null when there is no such resource.
        /// </summary>
        public static T LoadResource<T>(string path) where T : UnityEngine.Object {
            return UnityEngine.Resources.Load<T>(Path.ChangeExtension(path, null));
        }
    }
}
