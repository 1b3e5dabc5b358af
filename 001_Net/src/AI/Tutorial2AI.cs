using UnityEngine;

namespace AI
{
    /// <summary>
    /// Shoots at the other team's summoner.
    /// </summary>
    public class Tutorial2AI : DummyAI
    {
        protected override Vector3 Aim(Actor shooter)
        {
            return actorContainer.GetSummoner(Enemy).transform.position;
        }
    }
}
