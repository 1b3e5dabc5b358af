namespace Actions.Effect
{
    /// <summary>
    /// A missile's move to a target position; ChainFireBall only declares a list of them.
    /// </summary>
    public class MoveTargetPositionWithMissileInfo
    {
    }
}
