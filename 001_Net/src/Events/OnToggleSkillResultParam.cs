using System.Collections.Generic;
using Common.Types;

namespace Events
{
    public class OnToggleSkillResultParam : EventParamType
    {
        public int SkillId;
        public ToggleSkillResult Result;
        /// <summary>
        /// The skills reserved for the next shot after the toggle.
        /// </summary>
        public IEnumerable<int> ReservedSkillIds;

        public OnToggleSkillResultParam(int skillId, ToggleSkillResult result, IEnumerable<int> reservedSkillIds)
        {
            SkillId = skillId;
            Result = result;
            ReservedSkillIds = reservedSkillIds;
        }
    }
}
