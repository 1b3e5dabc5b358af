using System.Linq;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// Shoots at the living actor of the other team with the least hp.
    /// </summary>
    public class ShotToLowHpAI : DummyAI
    {
        protected override Vector3 Aim(Actor shooter)
        {
            return Living(Enemy).OrderBy(actor => actor.Hp).First().transform.position;
        }
    }
}
