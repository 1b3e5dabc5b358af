/*
 * Single-method handler that takes an EventParamType argument named packet.
 */
namespace Events
{
    public interface IEventHandler
    {
        void Handle(EventParamType packet);
    }
}
