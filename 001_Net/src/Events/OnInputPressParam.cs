/*
 * Carries nothing; the press event itself is the whole message.
 */
namespace Events
{
    public class OnInputPressParam : EventParamType
    {
    }
}
