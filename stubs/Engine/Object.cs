// Stands in for the Unity engine's UnityEngine.Object: lifetime, Instantiate and the Find calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Destroyed objects compare equal to null and convert to false.</summary>
    public class Object
    {
        private string _name;
        internal bool _destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : _name; }
            set
            {
                if (this is Component c)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Destroys the object at the end of the current frame; null is ignored, as in Unity.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Runtime.DestroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            t.gameObject._scene = SceneManagement.SceneManager.DontDestroy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>Objects on active GameObjects of every loaded scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Runtime.Live.Where(g => g.activeInHierarchy)
                .SelectMany(g => new Object[] { g }.Concat(g._components)).OfType<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)original.MemberwiseClone();
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }

            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
                if (pair.Key is Behaviour b)
                {
                    ((Behaviour)pair.Value)._enabled = b._enabled;
                }
            }
            if (parent == null || worldPositionStays)
            {
                clone.transform._localPosition = source.transform.position;
                clone.transform._localRotation = source.transform.rotation;
            }
            if (parent != null)
            {
                clone.transform.SetParent(parent, worldPositionStays);
            }
            Runtime.Refresh(clone);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { layer = source.layer };
            clone._activeSelf = source._activeSelf;
            var st = source.transform;
            if (st is RectTransform)
            {
                clone.AddComponent<RectTransform>();
            }
            var ct = clone.transform;
            ct._localPosition = st._localPosition;
            ct._localRotation = st._localRotation;
            ct._localScale = st._localScale;
            map[source] = clone;
            map[st] = ct;
            foreach (var c in source._components.Skip(1))
            {
                map[c] = clone.Add(c.GetType());
            }
            foreach (var child in st._children)
            {
                var cc = CloneTree(child.gameObject, map).transform;
                cc._parent = ct;
                ct._children.Add(cc);
            }
            return clone;
        }

        /// <summary>
        /// Copies what Unity serializes: every field of the stand-in's own types, and the public or
        /// [SerializeField] fields of the project's types; references into the copied tree are
        /// remapped to the copies.
        /// </summary>
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool own = t.Assembly == typeof(Object).Assembly;
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (own || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return copy;
            }
            var type = value?.GetType();
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var e in list)
                {
                    copy.Add(CopyValue(e, map));
                }
                return copy;
            }
            if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate) && type.Assembly != typeof(object).Assembly)
            {
                var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            // Any other value is shared by reference with the original, such as a Dictionary or an
            // instance of a class without [Serializable]. Unity does not serialize such fields, so
            // its clone keeps whatever its own construction gave them rather than the original's
            // object.
            return value;
        }
    }
}
