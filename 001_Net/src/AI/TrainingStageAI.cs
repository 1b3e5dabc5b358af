using UnityEngine;

namespace AI
{
    /// <summary>
    /// Shoots straight ahead, up to the row of the other team's summoner.
    /// </summary>
    public class TrainingStageAI : DummyAI
    {
        protected override Vector3 Aim(Actor shooter)
        {
            var position = shooter.transform.position;
            return new Vector3(position.x, position.y, actorContainer.GetSummoner(Enemy).transform.position.z);
        }
    }
}
