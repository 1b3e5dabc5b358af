/*
 * Wraps one ActorStaticInfo, filled by object initializer; it has no constructor.
 */
namespace Events
{
    public class OnInitActorParam : EventParamType
    {
        public ActorStaticInfo Info;
    }
}
