/*
 * Pairs a serial with the number of turns that remain before its revival.
 */
namespace Events
{
    public class OnReviveRemainTurnParam : EventParamType
    {
        public int Serial;
        public int Turn;

        public OnReviveRemainTurnParam(int serial, int turn)
        {
            Serial = serial;
            Turn = turn;
        }
    }
}
