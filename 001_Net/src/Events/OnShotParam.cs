/*
 * Reports the shooter's serial and, for each of the two teams, whether it is in rage mode at that
 * shot.
 */
namespace Events
{
    public class OnShotParam : EventParamType
    {
        public int Serial;
        public bool TeamBlackRageMode;
        public bool TeamWhiteRageMode;

        public OnShotParam(int serial, bool teamBlackRageMode, bool teamWhiteRageMode)
        {
            Serial = serial;
            TeamBlackRageMode = teamBlackRageMode;
            TeamWhiteRageMode = teamWhiteRageMode;
        }
    }
}
