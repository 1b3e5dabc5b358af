/*
 * Pairs the serial of a unit with the id of the skill to mark on it.
 */
namespace Events
{
    public class OnShowSkillMarkingParam : EventParamType
    {
        public int Serial;
        public int SkillId;

        public OnShowSkillMarkingParam(int serial, int skillId)
        {
            Serial = serial;
            SkillId = skillId;
        }
    }
}
