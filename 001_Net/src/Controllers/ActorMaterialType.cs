/*
 * Actor material kinds: the main material plus two x-ray variants.
 */
namespace Controllers
{
    public enum ActorMaterialType
    {
        Main,
        Xray,
        RedXray,
    }
}
