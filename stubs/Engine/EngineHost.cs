// Stand-in API, not the Unity engine's: frames, input, assets and scenes for the host only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// For the start program and tests. Game code never calls it, except the game's asset loader
    /// reading the asset table.
    /// </summary>
    public static class EngineHost
    {
        private static readonly Dictionary<string, Func<Object>> Builders = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs one frame of the given length in seconds; the calling thread is the main thread.</summary>
        public static void Step(float deltaTime)
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(MainThreadContext.Instance);
            Runtime.Frame(deltaTime);
        }

        /// <summary>Mouse state from the next frame on; button 0 only.</summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            Input._mousePosition = position;
            Input._nextHeld = pressed;
        }

        /// <summary>
        /// Registers the builder of a placeholder asset (a prefab GameObject, a clip, a sprite).
        /// Objects made while it runs are prefabs: they get no messages until instantiated.
        /// </summary>
        public static void AddAsset(string name, Func<Object> build)
        {
            Builders[name] = build;
        }

        /// <summary>The asset built once on first use, or null for an unknown name.</summary>
        public static Object LoadAsset(string name)
        {
            if (!Assets.TryGetValue(name, out var asset) && Builders.TryGetValue(name, out var build))
            {
                Runtime.BuildingAsset++;
                try
                {
                    Assets[name] = asset = build();
                }
                finally
                {
                    Runtime.BuildingAsset--;
                }
            }
            return asset;
        }

        /// <summary>
        /// Registers the builder of a scene's content, run by SceneManager when the scene loads;
        /// the objects it creates belong to that scene and wake after it returns.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            Scenes[name] = build;
        }
    }
}
