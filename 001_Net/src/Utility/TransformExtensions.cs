using UnityEngine;

namespace Utility
{
    public static class TransformExtensions
    {
        /// <summary>
        /// The first descendant with the name, depth first; null when there is none.
        /// </summary>
        public static Transform FindRecursive(this Transform root, string name)
        {
            foreach (Transform child in root)
            {
                if (child.name == name)
                {
                    return child;
                }
                var found = child.FindRecursive(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
