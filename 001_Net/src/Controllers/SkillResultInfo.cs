using System.Collections.Generic;
using Common.Types;

namespace Controllers
{
    /// <summary>
    /// One result of a skill as the server decided it: what happens (a key and its value), to which
    /// actor and at which frame.
    /// </summary>
    public class SkillResultInfo
    {
        public KeyValuePair<SkillResultParameterType, string> Param;
        public ActorBase HitActor;
        public int FrameCount;
    }
}
