using DynamicInfo;
using UnityEngine;

namespace Effect
{
    /// <summary>
    /// Sits on a particle system of an effect and gives it the colour of the side that owns the
    /// effect: ours or the enemy's.
    /// </summary>
    public class TeamColorApplier : MonoBehaviour
    {
        public Color OurTeamColor;
        public Color EnemyTeamColor;

        public void Apply(Transform teamObject, ParticleSystem ps, bool needLog)
        {
            var actor = teamObject.GetComponent<ActorBase>();
            if (actor == null)
            {
                if (needLog)
                    Debug.LogWarning($"{teamObject.name} has no team, so {name} keeps its colour.");
                return;
            }

            var main = ps.main;
            main.startColor = MyInfo.Instance.IsOurTeam(actor) ? OurTeamColor : EnemyTeamColor;
        }
    }
}
