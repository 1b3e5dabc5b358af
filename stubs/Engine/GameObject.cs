// Stands in for the Unity engine's GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal readonly bool _asset;
        internal SceneData _scene;
        internal bool _dying;

        public GameObject(string name)
        {
            this.name = name;
            _asset = Runtime.BuildingAsset > 0;
            if (!_asset)
            {
                _scene = SceneManager.Building ?? SceneManager.Active;
                Runtime.Live.Add(this);
            }
            Add(typeof(Transform));
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal SceneData scene
        {
            get { return transform.parent == null ? _scene : transform.parent.gameObject.scene; }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf != value)
            {
                _activeSelf = value;
                Runtime.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Add(typeof(T));
            if (component is MonoBehaviour b)
            {
                Runtime.Refresh(b);
            }
            return component;
        }

        /// <summary>Adds without messages; a RectTransform replaces the Transform.</summary>
        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = this;
            // Any Transform, not only a RectTransform, replaces the current one here and takes
            // over its position, parent and children; Unity refuses to add a second plain
            // Transform.
            if (component is Transform t && _components.Count > 0)
            {
                var old = transform;
                t._localPosition = old._localPosition;
                t._localRotation = old._localRotation;
                t._localScale = old._localScale;
                t._parent = old._parent;
                t._children.AddRange(old._children);
                t._children.ForEach(c => c._parent = t);
                if (old._parent != null)
                {
                    old._parent._children[old._parent._children.IndexOf(old)] = t;
                }
                _components[0] = t;
                return t;
            }
            _components.Add(component);
            if (component is MonoBehaviour b && !_asset)
            {
                Runtime.Behaviours.Add(b);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        /// <summary>The first active GameObject with this name.</summary>
        public static GameObject Find(string name)
        {
            // The name is matched whole here, whereas Unity reads a name containing '/' as a path
            // through the hierarchy.
            return Runtime.Live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }
}
