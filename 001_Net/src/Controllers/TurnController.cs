using System;
using Common.Types;

namespace Controllers
{
    /// <summary>
    /// The turn being played: its team, its number from 1, when it started and its shooter.
    /// </summary>
    public class TurnController
    {
        public TeamType Turn { get; private set; }
        public int TurnCount { get; private set; }
        public DateTime TurnStartTime { get; private set; }
        public Actor ShotMonster { get; private set; }

        public void ChangeTurn(TeamType turn, DateTime turnStartTime)
        {
            Turn = turn;
            TurnCount++;
            TurnStartTime = turnStartTime;
        }

        public void SetShotMonster(Actor actor)
        {
            ShotMonster = actor;
        }
    }
}
