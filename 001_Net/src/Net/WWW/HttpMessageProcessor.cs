/*
 * Maps each API string to a typed HttpMessageHandler built by reflection. RegisterHandler and
 * UnregisterHandler edit that map, and Handle looks up the API and forwards the raw reply text
 * with the session-expiry and server-check callbacks. An API stays bound until it is unregistered.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Dratavex.Network.Protocol;
using Common.NLog;
using Google.Protobuf;
using Net.Utility;
using UnityEngine;
using UnityEngine.Networking;

namespace Net.WWW
{
    /// <summary>
    /// Binds the public [HttpMessage] methods of reply handlers by their API and hands each reply
    /// to the method bound to its API.
    /// </summary>
    public class HttpMessageProcessor
    {
        /// <summary>
        /// One handler per API string, matched exactly as the attribute spells it.
        /// </summary>
        private readonly Dictionary<string, IHttpMessageHandler> _handlers = new Dictionary<string, IHttpMessageHandler>();

        public void RegisterHandler(object handler)
        {
            foreach (var method in handler.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                var attribute = method.GetCustomAttribute<HttpMessageAttribute>();
                if (attribute == null)
                {
                    continue;
                }
                // A duplicate API throws. Methods of this object handled earlier in the loop stay
                // registered.
                if (_handlers.ContainsKey(attribute.RestfulApi))
                {
                    throw new AlreadyHttpMessageBindingException(attribute.RestfulApi);
                }
                // The first parameter's type is the reply model type. The method must take exactly
                // one parameter and return void, or CreateDelegate throws.
                var model = method.GetParameters()[0].ParameterType;
                var callback = method.CreateDelegate(typeof(Action<>).MakeGenericType(model), handler);
                _handlers.Add(attribute.RestfulApi, (IHttpMessageHandler)Activator.CreateInstance(typeof(HttpMessageHandler<>).MakeGenericType(model), callback));
            }
        }

        public void UnregisterHandler(object handler)
        {
            foreach (var method in handler.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                var attribute = method.GetCustomAttribute<HttpMessageAttribute>();
                if (attribute != null)
                {
                    // Removal is by API key alone, so it removes the binding even if another
                    // object registered that API.
                    _handlers.Remove(attribute.RestfulApi);
                }
            }
        }

        public void Handle(string api, string reply, Action onSessionExpire, Action onCheckingServer)
        {
            // An API with no registered handler throws KeyNotFoundException.
            _handlers[api].Handle(reply, onSessionExpire, onCheckingServer);
        }
    }

    public class HttpMessageAttribute : Attribute
    {
        public HttpMessageAttribute(string api)
        {
            RestfulApi = api;
        }

        public string RestfulApi { get; }
    }

    public class AlreadyHttpMessageBindingException : Exception
    {
        public AlreadyHttpMessageBindingException(string attributeRestfulApi) : base(attributeRestfulApi)
        {

        }
    }
}
