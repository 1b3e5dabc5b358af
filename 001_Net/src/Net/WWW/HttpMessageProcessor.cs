using System;
using System.Collections.Concurrent;
using Dratavex.Network.Protocol;
using Common.NLog;
using Google.Protobuf;
using Net.Utility;
using UnityEngine;
using UnityEngine.Networking;

namespace Net.WWW
{
    /// <summary>
    /// Ties a message to the REST API name it maps to. The name is stored exactly as given.
    /// </summary>
    public class HttpMessageAttribute : Attribute
    {
        public HttpMessageAttribute(string api)
        {
            RestfulApi = api;
        }

        public string RestfulApi { get; }
    }

    /// <summary>
    /// Carries the REST API string that was bound twice as its message.
    /// </summary>
    public class AlreadyHttpMessageBindingException : Exception
    {
        public AlreadyHttpMessageBindingException(string attributeRestfulApi) : base(attributeRestfulApi)
        {

        }
    }
}
