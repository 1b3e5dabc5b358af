// Stands in for the Unity engine's player loop: messages, activation, coroutines and destroys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> Live = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> DestroyQueue = new List<Object>();
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> Messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        internal static int BuildingAsset;
        internal static int FrameCount;
        internal static double Now;
        private static double _fixedTime;

        /// <summary>
        /// Scene operations, Start, FixedUpdate for each whole fixed step, Start, Update, tweens,
        /// coroutines, awaits resumed, LateUpdate, then the destroys asked for during the frame.
        /// </summary>
        internal static void Frame(float deltaTime)
        {
            FrameCount++;
            Now += deltaTime;
            UnityEngine.Time.unscaledDeltaTime = deltaTime;
            Input.NextFrame();
            SceneManager.RunOperations();
            // Unity caps the fixed steps run in one frame by its maximum allowed timestep; this
            // loop has no cap. For example, a deltaTime of 1 runs FixedUpdate 50 times at the 0.02
            // step.
            for (_fixedTime += deltaTime; _fixedTime >= UnityEngine.Time.fixedDeltaTime; _fixedTime -= UnityEngine.Time.fixedDeltaTime)
            {
                UnityEngine.Time.deltaTime = UnityEngine.Time.fixedDeltaTime;
                Send("FixedUpdate");
            }
            UnityEngine.Time.deltaTime = deltaTime;
            Send("Update");
            DG.Tweening.Tween.UpdateAll(deltaTime);
            Coroutine.ResumeAll();
            MainThreadContext.Instance.Run();
            Send("LateUpdate");
            while (DestroyQueue.Count > 0)
            {
                var batch = DestroyQueue.ToArray();
                DestroyQueue.Clear();
                foreach (var o in batch)
                {
                    if (o is GameObject go)
                    {
                        DestroyNow(go);
                    }
                    else if (o is Component c)
                    {
                        DestroyComponent(c);
                    }
                    else
                    {
                        o._destroyed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Calls Start on the behaviours not yet started, except those whose object is to be
        /// destroyed (as one destroyed in its Awake), then the message on all started ones.
        /// </summary>
        private static void Send(string message)
        {
            foreach (var b in Behaviours.ToArray())
            {
                if (b._on && !b._started && !DestroyQueue.Contains(b._gameObject))
                {
                    b._started = true;
                    Call(b, "Start");
                }
            }
            foreach (var b in Behaviours.ToArray())
            {
                if (b._on && b._started)
                {
                    Call(b, message);
                }
            }
        }

        private static void Call(MonoBehaviour b, string message)
        {
            var key = new KeyValuePair<Type, string>(b.GetType(), message);
            if (!Messages.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                }
                Messages[key] = method;
            }
            try
            {
                // A Start that returns IEnumerator is only invoked here, so none of its iterator
                // body runs. Unity would run such a Start as a coroutine.
                method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Brings the subtree's behaviours in line with their active state.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (var c in go._components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Refresh(b);
                }
            }
            foreach (var child in go.transform._children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        /// <summary>
        /// Awake when first active, OnEnable/OnDisable on changes; coroutines stop when the object
        /// goes inactive. Prefab assets and scenes being built get no messages.
        /// </summary>
        internal static void Refresh(MonoBehaviour b)
        {
            var go = b.gameObject;
            if (go._asset || SceneManager.Building != null)
            {
                return;
            }
            if (go.activeInHierarchy && !go._dying && !b._awoken)
            {
                b._awoken = true;
                Call(b, "Awake");
            }
            bool active = go.activeInHierarchy && !go._dying;
            bool on = active && b._enabled && b._awoken;
            if (on != b._on)
            {
                b._on = on;
                Call(b, on ? "OnEnable" : "OnDisable");
            }
            if (!active)
            {
                Coroutine.Running.ForEach(c => c._done |= c._owner == b);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c._destroyed)
            {
                return;
            }
            if (c is MonoBehaviour b)
            {
                if (b._on)
                {
                    b._on = false;
                    Call(b, "OnDisable");
                }
                Coroutine.Running.ForEach(r => r._done |= r._owner == b);
                if (b._awoken)
                {
                    Call(b, "OnDestroy");
                }
                Behaviours.Remove(b);
            }
            c._gameObject._components.Remove(c);
            c._destroyed = true;
        }

        /// <summary>OnDisable, then OnDestroy for the ones that woke, then the objects equal null.</summary>
        internal static void DestroyNow(GameObject go)
        {
            if (go._destroyed)
            {
                return;
            }
            var all = new List<GameObject>();
            Collect(go, all);
            all.ForEach(g => g._dying = true);
            Refresh(go);
            foreach (var b in all.SelectMany(g => g._components.OfType<MonoBehaviour>()).Where(b => b._awoken))
            {
                Call(b, "OnDestroy");
            }
            go.transform._parent?._children.Remove(go.transform);
            foreach (var g in all)
            {
                g._destroyed = true;
                g._components.ForEach(c => c._destroyed = true);
                Live.Remove(g);
            }
            Behaviours.RemoveAll(b => b._destroyed);
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            go.transform._children.ForEach(c => Collect(c.gameObject, all));
        }
    }
}
