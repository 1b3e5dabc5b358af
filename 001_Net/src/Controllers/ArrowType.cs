/*
 * Three arrow behaviours named Reflection, Penetration and HighAngle.
 */
namespace Controllers
{
    public enum ArrowType
    {
        Reflection,
        Penetration,
        HighAngle,
    }
}
