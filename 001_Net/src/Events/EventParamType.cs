namespace Events
{
    /// <summary>
    /// Base of every event parameter; sent as is for events that carry nothing.
    /// </summary>
    public class EventParamType
    {
    }
}
