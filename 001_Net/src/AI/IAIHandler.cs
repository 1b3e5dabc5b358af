/*
 * Touch handler that is also told when a skill is used on a target serial.
 */
using Input;

namespace AI
{
    public interface IAIHandler : ITouchHandler
    {
        void OnUseSkill(int skillId, int targetSerial);
    }
}
