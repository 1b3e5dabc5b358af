/*
 * Keeps one dictionary, shared by Register, Unregister and SendMessage, that maps each event type
 * to listener and method pairs found by reflection. SendMessage invokes every pair filed under the
 * sent type, passing the parameter as the only argument. A marked method must take exactly one
 * parameter that the sent object fits, or Invoke throws.
 */
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace Events
{
    /// <summary>
    /// Hands each event to the [Event] methods of the registered listeners, in the order they
    /// registered; a listener destroyed without unregistering is dropped.
    /// </summary>
    public class EventSystem : SingletonMonoBehaviour<EventSystem>
    {
        private readonly Dictionary<EventAttributeType, List<KeyValuePair<object, MethodInfo>>> _listeners =
            new Dictionary<EventAttributeType, List<KeyValuePair<object, MethodInfo>>>();

        public void Register(object listener)
        {
            foreach (var method in listener.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                var attribute = method.GetCustomAttribute<EventAttribute>();
                if (attribute == null)
                {
                    continue;
                }
                if (!_listeners.TryGetValue(attribute.Type, out var list))
                {
                    _listeners[attribute.Type] = list = new List<KeyValuePair<object, MethodInfo>>();
                }
                // There is no check for repeats, so registering the same listener twice files its
                // methods twice, and each event then reaches it twice.
                list.Add(new KeyValuePair<object, MethodInfo>(listener, method));
            }
        }

        public void Unregister(object listener)
        {
            foreach (var list in _listeners.Values)
            {
                list.RemoveAll(l => l.Key == listener);
            }
        }

        public void SendMessage(EventAttributeType type, EventParamType param)
        {
            if (!_listeners.TryGetValue(type, out var list))
            {
                return;
            }
            // A destroyed Unity object compares equal to null through Unity's overloaded ==, so
            // this purge catches it; a plain C# listener never matches.
            list.RemoveAll(l => l.Key is UnityEngine.Object o && o == null);
            // Iterating a copy lets a handler register or unregister during the call without
            // breaking the loop.
            foreach (var listener in list.ToArray())
            {
                listener.Value.Invoke(listener.Key, new object[] { param });
            }
        }
    }
}
