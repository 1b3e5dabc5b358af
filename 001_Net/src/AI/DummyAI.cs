using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.Types;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// When its team's turn begins, aims the turn's monster at the nearest living actor of the
    /// other team and a second later shoots it there at full power. The other AIs differ only in
    /// where they aim.
    /// </summary>
    public class DummyAI : AbstractAI
    {
        private const float ShotDelaySeconds = 1f;
        private Actor _shooter;
        private Vector3 _aim;

        protected TeamType Enemy
        {
            get { return team == TeamType.Black ? TeamType.White : TeamType.Black; }
        }

        public override void OnChangeTurn(TeamType currentTeam, bool turnSkipped)
        {
            if (currentTeam != team || turnSkipped)
            {
                return;
            }
            _shooter = actorContainer.CurrentTurnActor;
            _aim = Aim(_shooter);
            StartCoroutine(ShotRoutine());
        }

        private IEnumerator ShotRoutine()
        {
            yield return new WaitForSeconds(ShotDelaySeconds);
            // A reset of the mission's step may have replaced the shooter meanwhile.
            if (_shooter != null && actorContainer.CurrentTurnActor == _shooter)
            {
                DoShot();
            }
        }

        public override void DoShot()
        {
            aiHandler.OnShotReleased((_aim - _shooter.transform.position).normalized, 1f, _aim);
        }

        protected virtual Vector3 Aim(Actor shooter)
        {
            return Nearest(shooter, Living(Enemy));
        }

        protected IEnumerable<ActorBase> Living(TeamType side)
        {
            return actorContainer.GetActors(side).Where(actor => !actor.IsDead);
        }

        protected static Vector3 Nearest(Actor shooter, IEnumerable<ActorBase> actors)
        {
            return actors.OrderBy(actor => Vector3.Distance(actor.transform.position, shooter.transform.position)).First().transform.position;
        }
    }
}
