using System.Linq;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// Shoots at the nearest living actor of its own team.
    /// </summary>
    public class ShotToTeamAI : DummyAI
    {
        protected override Vector3 Aim(Actor shooter)
        {
            return Nearest(shooter, Living(team).Where(actor => actor != shooter));
        }
    }
}
