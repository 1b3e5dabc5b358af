namespace Pool
{
    /// <summary>
    /// The aiming arrows the monsters of an arena share; the container hands it to each monster.
    /// </summary>
    public class ArrowSharer
    {
    }
}
