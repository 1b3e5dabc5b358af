/*
 * Carries the serial of the monster that was removed.
 */
namespace Events
{
    public class OnMonsterRemovedParam : EventParamType
    {
        public int Serial;

        public OnMonsterRemovedParam(int serial)
        {
            Serial = serial;
        }
    }
}
