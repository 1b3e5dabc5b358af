using Common.Types;

namespace Effect
{
    /// <summary>
    /// An object on one side of the arena; the effects it owns take that side's colour.
    /// </summary>
    public interface ITeamMember
    {
        TeamType Team { get; }
    }
}
