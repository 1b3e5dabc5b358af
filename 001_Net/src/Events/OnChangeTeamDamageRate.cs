/*
 * Carries the new team damage rate as a single float.
 */
namespace Events
{
    public class OnChangeTeamDamageRate : EventParamType
    {
        public float Rate;

        public OnChangeTeamDamageRate(float rate)
        {
            Rate = rate;
        }
    }
}
