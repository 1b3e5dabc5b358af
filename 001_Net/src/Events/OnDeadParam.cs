/*
 * Carries only the serial of the one whose death is reported.
 */
namespace Events
{
    public class OnDeadParam : EventParamType
    {
        public int Serial;

        public OnDeadParam(int serial)
        {
            Serial = serial;
        }
    }
}
