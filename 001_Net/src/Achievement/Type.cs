/*
 * MysticOrb is the only achievement kind this enum defines.
 */
namespace Achievement
{
    public enum Type
    {
        MysticOrb,
    }
}
