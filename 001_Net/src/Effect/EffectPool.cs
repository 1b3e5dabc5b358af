using System.Collections.Generic;
using UnityEngine;

namespace Effect
{
    /// <summary>
    /// Instances of effect prefabs kept for reuse: a returned instance is inactive until taken
    /// again. Instances destroyed meanwhile, with a scene or a target, are passed over.
    /// </summary>
    public class EffectPool
    {
        private readonly Dictionary<GameObject, Stack<GameObject>> _idle = new Dictionary<GameObject, Stack<GameObject>>();
        private readonly Dictionary<GameObject, GameObject> _prefabs = new Dictionary<GameObject, GameObject>();

        public GameObject Take(GameObject prefab)
        {
            Stack<GameObject> idle;
            if (_idle.TryGetValue(prefab, out idle))
            {
                while (idle.Count > 0)
                {
                    var instance = idle.Pop();
                    if (instance != null)
                    {
                        instance.SetActive(true);
                        return instance;
                    }
                }
            }

            var created = Object.Instantiate(prefab);
            _prefabs.Add(created, prefab);
            return created;
        }

        public void Return(GameObject instance)
        {
            instance.SetActive(false);

            Stack<GameObject> idle;
            var prefab = _prefabs[instance];
            if (!_idle.TryGetValue(prefab, out idle))
                _idle[prefab] = idle = new Stack<GameObject>();
            idle.Push(instance);
        }
    }
}
