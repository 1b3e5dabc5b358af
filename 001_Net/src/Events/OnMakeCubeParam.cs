using Common.Types;
using Types;

namespace Events
{
    public class OnMakeCubeParam : EventParamType
    {
        public LobbyErrors ErrorCode;
        /// <summary>
        /// Grade of the made cube, when ErrorCode is Success.
        /// </summary>
        public ConsumeGrade Result;
    }
}
