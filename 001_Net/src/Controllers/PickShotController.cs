/*
 * Tracks which monsters of each team may shoot and switches the current shooter.
 * SetShotableMonsters rebuilds both team lists from remaining-turn maps keyed by monster serial.
 * Monsters with zero or fewer turns left are marked shotable, and the result is broadcast. CanShot
 * checks membership in those lists. ChangeShotActor makes a monster the current turn actor in the
 * container, the turn controller and the input handler, then broadcasts the change.
 */
using System;
using System.Collections.Generic;
using Common.Types;
using Events;
using UnityEngine;
using UnityEngine.Scripting;
using Utility;
using Event = UnityEngine.Event;

namespace Controllers
{
    [Preserve]
    public class PickShotController
    {
        public PickShotController(
            ActorContainer actorContainer, TurnController turnController, 
            Input.InputHandler inputHandler)
        {
            this._actorContainer = actorContainer;
            this._turnController = turnController;
            this._inputHandler = inputHandler;
            // Only Black and White get lists, so the dictionary indexer throws for any other team
            // value.
            this._shotableMonsters.Add(TeamType.Black, new List<Actor>());
            this._shotableMonsters.Add(TeamType.White, new List<Actor>());
        }

        public void ChangeShotActor(int serial, bool autoSetting)
        {
            // An unknown serial is logged and changes nothing.
            Actor shotTarget = this._actorContainer.GetMonster(serial);
            if (shotTarget == null) {
                UnityEngine.Debug.Log($"[ChangeShotActor] target is null. Serial : {serial}");
                return;
            }
            // The container is updated first. The input handler then receives the container's
            // CurrentTurnActor, not shotTarget directly.
            this._actorContainer.SetCurrentTurnActor(shotTarget.Team, shotTarget.Serial);
            this._turnController.SetShotMonster(shotTarget);
            this._inputHandler.ReadyToShot(this._actorContainer.CurrentTurnActor);
            this._actorContainer.ShowShotableEffectAll(true);
            EventSystem.Instance.SendMessage(
                EventAttributeType.OnSetCurrentActor,
                new OnSetCurrentActorParam(shotTarget.Team, shotTarget.Serial, autoSetting));
        }

        public void AddShotedMonster(Actor actor)
        {
            // No duplicate check: the same actor can be added twice, and CanShot still returns
            // true.
            this._shotableMonsters[actor.Team].Add(actor);
        }

        public bool CanShot(Actor actor)
        {
            return this._shotableMonsters[actor.Team].Contains(actor);
        }

        public void SetShotableMonsters(
            TeamType currentTeam, 
            Dictionary<int, int> blackShotRemainTurns, 
            Dictionary<int, int> whiteShotRemainTurns, 
            int turnCount)
        {
            // Both lists are cleared first, so nothing from the previous turn carries over.
            this._shotableMonsters[TeamType.Black].Clear();
            this._shotableMonsters[TeamType.White].Clear();

            this.ApplyShotable(blackShotRemainTurns); 
            this.ApplyShotable(whiteShotRemainTurns); 

            EventSystem.Instance.SendMessage(
                EventAttributeType.OnSetShotable,
                new OnSetShotableParam(blackShotRemainTurns, whiteShotRemainTurns));
        }

        private void ApplyShotable(Dictionary<int, int> shotRemainTurns)
        {
            // For example, {12: 0, 15: 2} marks monster 12 shotable and adds it, and marks 15 not
            // shotable. Dead monsters are skipped, and their flag is left as it was.
            foreach (KeyValuePair<int, int> pair in shotRemainTurns) {
                Actor actor = this._actorContainer.GetMonster(pair.Key);
                if (actor.IsDead) {
                    continue;
                }
                actor.SetShotable(pair.Value <= 0);
                if (pair.Value <= 0) {
                    this._shotableMonsters[actor.Team].Add(actor);
                }
            }
        }
        
        private readonly Dictionary<TeamType, List<Actor>> _shotableMonsters = new Dictionary<TeamType, List<Actor>>();
        private ActorContainer _actorContainer;
        private TurnController _turnController;
        private Input.InputHandler _inputHandler;
    }
}
