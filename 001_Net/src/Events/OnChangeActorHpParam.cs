/*
 * Reports an actor's current hit points by serial, with its maximum and the change, all set once
 * by the constructor.
 */
namespace Events
{
    public class OnChangeActorHpParam : EventParamType
    {
        public int Serial;
        public int Hp;
        public int MaxHp;
        public int Delta;

        public OnChangeActorHpParam(int serial, int hp, int maxHp, int delta)
        {
            Serial = serial;
            Hp = hp;
            MaxHp = maxHp;
            Delta = delta;
        }
    }
}
