/*
 * Carries whether the release counted as a shot.
 */
namespace Events
{
    public class OnInputReleaseParam : EventParamType
    {
        public bool IsShot;

        public OnInputReleaseParam(bool isShot)
        {
            IsShot = isShot;
        }
    }
}
