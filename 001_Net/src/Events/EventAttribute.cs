using System;

namespace Events
{
    /// <summary>
    /// Marks a public method that EventSystem calls with the parameter of this event type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class EventAttribute : Attribute
    {
        public EventAttribute(EventAttributeType type)
        {
            Type = type;
        }

        public EventAttributeType Type { get; }
    }
}
