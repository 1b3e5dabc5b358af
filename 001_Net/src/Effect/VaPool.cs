using UnityEngine;

namespace Effect
{
    /// <summary>
    /// New instances of the visual and audio prefabs by their bundle paths.
    /// </summary>
    public class VaPool
    {
        /// <summary>
        /// An instance of the prefab at the path, or null when there is none.
        /// </summary>
        public GameObject Take(string path)
        {
            var prefab = string.IsNullOrEmpty(path) ? null : BundleManager.Load<GameObject>(path);
            return prefab == null ? null : Object.Instantiate(prefab);
        }
    }
}
