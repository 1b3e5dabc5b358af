// Stands in for the Unity engine's UnityEngine.SceneManagement.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    internal sealed class SceneData
    {
        internal string name;
        internal bool loaded;
    }

    public struct Scene
    {
        internal SceneData _data;

        public string name
        {
            get { return _data?.name; }
        }

        public bool IsValid()
        {
            return _data != null && _data.loaded;
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a._data == b._data;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a._data != b._data;
        }

        public override bool Equals(object other)
        {
            return other is Scene s && s == this;
        }

        public override int GetHashCode()
        {
            return _data?.GetHashCode() ?? 0;
        }
    }

    /// <summary>
    /// Scene content comes from the builders registered with EngineHost.AddScene; loads and unloads
    /// run in order at the start of a frame.
    /// </summary>
    public static class SceneManager
    {
        private static readonly List<SceneData> Loaded = new List<SceneData> { new SceneData { name = "Untitled", loaded = true } };
        private static readonly List<KeyValuePair<AsyncOperation, Action>> Operations = new List<KeyValuePair<AsyncOperation, Action>>();
        internal static readonly SceneData DontDestroy = new SceneData { name = "DontDestroyOnLoad", loaded = true };
        internal static SceneData Active = Loaded[0];
        /// <summary>The scene whose builder is running; objects created meanwhile belong to it.</summary>
        internal static SceneData Building;

        /// <summary>Raised after the new scene's objects had Awake and OnEnable, before their Start.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount
        {
            get { return Loaded.Count; }
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene { _data = Loaded[index] };
        }

        public static Scene GetActiveScene()
        {
            return new Scene { _data = Active };
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid())
            {
                return false;
            }
            Active = scene._data;
            return true;
        }

        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadSceneAsync(sceneName, mode);
        }

        /// <summary>
        /// At the next frame's start progress reaches 0.9; the scene activates then, or at a later
        /// frame's start once allowSceneActivation is true and every earlier operation is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!EngineHost.Scenes.TryGetValue(sceneName, out var build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var operation = new AsyncOperation();
            Operations.Add(new KeyValuePair<AsyncOperation, Action>(operation, () => Activate(sceneName, mode, build)));
            return operation;
        }

        /// <summary>Null for a scene that is not loaded.</summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // Unity will not unload the last loaded scene. Here it can be unloaded, which leaves
            // Loaded empty and Active null.
            if (!scene.IsValid())
            {
                return null;
            }
            var operation = new AsyncOperation();
            Operations.Add(new KeyValuePair<AsyncOperation, Action>(operation, () => Unload(scene._data)));
            return operation;
        }

        internal static void RunOperations()
        {
            while (Operations.Count > 0 && Operations[0].Key.allowSceneActivation)
            {
                var next = Operations[0];
                Operations.RemoveAt(0);
                next.Value();
                next.Key.progress = 1f;
                next.Key._isDone = true;
            }
            Operations.ForEach(o => o.Key.progress = 0.9f);
        }

        private static void Activate(string sceneName, LoadSceneMode mode, Action build)
        {
            if (mode == LoadSceneMode.Single)
            {
                Loaded.ToList().ForEach(Unload);
            }
            var data = new SceneData { name = sceneName, loaded = true };
            Loaded.Add(data);
            if (mode == LoadSceneMode.Single || Active == null)
            {
                Active = data;
            }
            Building = data;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            Building = null;
            foreach (var root in Runtime.Live.Where(g => g.transform.parent == null && g._scene == data).ToList())
            {
                Runtime.Refresh(root);
            }
            try
            {
                sceneLoaded?.Invoke(new Scene { _data = data }, mode);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        private static void Unload(SceneData data)
        {
            foreach (var root in Runtime.Live.Where(g => g.transform.parent == null && g._scene == data).ToList())
            {
                Runtime.DestroyNow(root);
            }
            data.loaded = false;
            Loaded.Remove(data);
            if (Active == data)
            {
                Active = Loaded.FirstOrDefault();
            }
        }
    }
}
