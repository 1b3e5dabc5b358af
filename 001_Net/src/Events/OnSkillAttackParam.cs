/*
 * Pairs a skill id with a serial; unlike the skill marking event, the constructor takes the skill
 * id first.
 */
namespace Events
{
    public class OnSkillAttackParam : EventParamType
    {
        public int SkillId;
        public int Serial;

        public OnSkillAttackParam(int skillId, int serial)
        {
            SkillId = skillId;
            Serial = serial;
        }
    }
}
