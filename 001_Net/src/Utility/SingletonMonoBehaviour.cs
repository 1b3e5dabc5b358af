using UnityEngine;

namespace Utility
{
    /// <summary>
    /// One instance per type, found in the loaded scenes or created on first use, kept across scene
    /// loads; a second instance destroys itself.
    /// </summary>
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }

        public virtual void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }
            _instance = this as T;
            DontDestroyOnLoad(gameObject);
            Init();
        }

        public virtual void Init()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
