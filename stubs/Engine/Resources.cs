// Stand-in for the Unity engine's UnityEngine.Resources: loads from the Resources folder beside
// the program, by path without extension, as Unity does.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }

            var file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*")
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full));
            if (file == null || !typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }

            return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(full) } as T;
        }
    }
}
