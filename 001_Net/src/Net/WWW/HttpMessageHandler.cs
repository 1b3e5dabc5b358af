/*
 * Turns a JSON response string into a model of type T and routes it. An invalid-session error goes
 * to the session-expire callback, and a checking-server error goes to the checking-server
 * callback. Any other result, including other error codes, reaches the handler given to the
 * constructor.
 */
using Net.WWW.Model;
using Newtonsoft.Json;
using System;

namespace Net.WWW
{
    public class HttpMessageHandler<T> : IHttpMessageHandler
        where T : DefaultResponseModel
    {
        private readonly Action<T> _handler;

        public HttpMessageHandler(Action<T> handler)
        {
            _handler = handler;
        }

        public void Handle(string msg, Action onSessionExpire, Action onCheckingServer)
        {
            var result = JsonConvert.DeserializeObject<T>(msg);
            // Both error checks return early, so the handler never sees these two codes. A null
            // callback means the error is dropped silently.
            if (result.ErrorCode == Types.LobbyErrors.InvalidSession)
            {
                onSessionExpire?.Invoke();
                
                return;
            }
            if (result.ErrorCode == Types.LobbyErrors.CheckingServer)
            {
                onCheckingServer?.Invoke();

                return;
            }
            _handler(result);
        }
    }
}
