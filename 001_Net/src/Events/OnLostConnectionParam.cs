/*
 * Empty; sending the event type alone reports the lost connection.
 */
namespace Events
{
    public class OnLostConnectionParam : EventParamType
    {
    }
}
