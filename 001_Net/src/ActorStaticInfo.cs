using Common.StaticData;
using Common.StaticData.Actor;

/// <summary>
/// An actor's design data: its own row and the move it shoots with.
/// </summary>
public class ActorStaticInfo
{
    public ActorInfo ActorInfo;
    public MoveInfo MoveInfo;
}
