using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace Net.WWW
{
    /// <summary>
    /// Posts requests to the lobby as JSON and hands each reply, on the main thread, to the handler
    /// bound to the request's path format. After login every request carries the session key.
    /// </summary>
    public class WebClient
    {
        private const string SessionKeyHeader = "SessionKey";

        private readonly HttpClient _http = new HttpClient();
        private readonly HttpMessageProcessor _processor = new HttpMessageProcessor();
        private string _baseUrl;
        private Action _onSessionExpire;
        private Action _onCheckingServer;

        public static WebClient Instance { get; } = new WebClient();

        public string SessionKey { get; set; }

        public void Init(string url, bool ssl, Action onSessionExpire, Action onCheckingServer)
        {
            _baseUrl = (ssl ? "https://" : "http://") + url;
            _onSessionExpire = onSessionExpire;
            _onCheckingServer = onCheckingServer;
        }

        public void RegisterHandler(object handler)
        {
            _processor.RegisterHandler(handler);
        }

        public void UnregisterHandler(object handler)
        {
            _processor.UnregisterHandler(handler);
        }

        /// <summary>
        /// The body is the data's table. Called on the main thread, the reply is handled there in a
        /// later frame.
        /// </summary>
        public async void Request(string pathFormat, MessageData data, params object[] args)
        {
            var path = string.Format(pathFormat, args);
            var body = JsonConvert.SerializeObject(data.ToHashTable());
            var request = new HttpRequestMessage(HttpMethod.Post, _baseUrl + path)
            {
                Content = new StringContent(body, Encoding.UTF8, "application/json")
            };
            request.Headers.Add(SessionKeyHeader, SessionKey ?? string.Empty);
            Debug.Log("Request " + path);

            var response = await _http.SendAsync(request);
            var reply = await response.Content.ReadAsStringAsync();
            _processor.Handle(pathFormat, reply, _onSessionExpire, _onCheckingServer);
        }
    }
}
