/*
 * Carries no data; sending the event type alone signals the change.
 */
namespace Events
{
    public class OnChangeArenaPointParam : EventParamType
    {
    }
}
