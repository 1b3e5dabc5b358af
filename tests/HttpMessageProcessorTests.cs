/*
 * Binds a handler's HttpMessage-tagged method to its API path and checks how replies are routed. A
 * second binding of the same path throws until the first handler is unregistered. A normal reply
 * is parsed into the method's parameter. A reply whose ErrorCode is InvalidSession runs the
 * session callback instead of the method, leaving Got unchanged.
 */
using Net.WWW;
using Net.WWW.Model;
using Types;
using Xunit;

public class HttpMessageProcessorTests
{
    public class Handler
    {
        public LoginResultModel Got;
        public bool Expired;

        [HttpMessage("/login")]
        public void OnLogin(LoginResultModel result)
        {
            Got = result;
        }
    }

    [Fact]
    public void AnApiBindsOnceAndEachReplyGoesToItsMethodOrTheSessionCallback()
    {
        var processor = new HttpMessageProcessor();
        var handler = new Handler();
        processor.RegisterHandler(handler);
        Assert.Throws<AlreadyHttpMessageBindingException>(() => processor.RegisterHandler(new Handler()));

        processor.Handle("/login", "{\"oidAccount\":7}", () => handler.Expired = true, null);
        Assert.Equal(7, handler.Got.oidAccount);
        processor.Handle("/login", "{\"ErrorCode\":" + (int)LobbyErrors.InvalidSession + "}", () => handler.Expired = true, null);
        Assert.True(handler.Expired);
        Assert.Equal(7, handler.Got.oidAccount);

        processor.UnregisterHandler(handler);
        processor.RegisterHandler(new Handler());
    }
}
