/*
 * Handles an HTTP message string, given callbacks to run on session expiry and while the server is
 * being checked.
 */
using System;

namespace Net.WWW {
  public interface IHttpMessageHandler {
    void Handle(string msg, Action onSessionExpire, Action onCheckingServer);
  }
}
