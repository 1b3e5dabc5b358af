using System;
using Common.StaticData.Condition;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;

namespace Mission.Conditions
{
    /// <summary>
    /// A goal of a mission step, built from its data. Registered with the event system, it follows
    /// the arena's events and raises its flag once the goal is reached; the flag of an OnlyFail
    /// condition fails the step instead.
    /// </summary>
    public abstract class AbstractCondition
    {
        private ActorContainer _actorContainer;

        public bool Flag { get; protected set; }

        public virtual ConditionType Type
        {
            get { return ConditionType.None; }
        }

        public static AbstractCondition Create(ConditionInfo info, ActorContainer actorContainer)
        {
            AbstractCondition result;
            switch (info.Id)
            {
                case "ClearInNTurnOrReset":
                    result = new ClearInNTurnOrReset(info);
                    break;
                case "ActivateNComboAction":
                    result = new ActivateNComboAction(info);
                    break;
                case "ActivateNSlingAction":
                    result = new ActivateNSlingAction(info);
                    break;
                case "KillNEnemys":
                    result = new KillNEnemys(info);
                    break;
                case "GiveNDamage":
                    result = new GiveNDamage(info);
                    break;
                case "GiveNDamageToTarget":
                    result = new GiveNDamageToTarget(info);
                    break;
                case "HitNTargetsBySkill":
                    result = new HitNTargetsBySkill(info);
                    break;
                default:
                    throw new NotSupportedException("Unknown mission condition " + info.Id);
            }
            result._actorContainer = actorContainer;
            return result;
        }

        /// <summary>
        /// The end of a turn of the given team, once its shot has played.
        /// </summary>
        public virtual void TurnEnd(TeamType turn)
        {
        }

        protected static int GetParam(ConditionInfo info, ConditionParamType type)
        {
            return int.Parse(info.Params.Find(param => param.Type == type).Value);
        }

        protected ActorBase GetActor(int serial)
        {
            return _actorContainer.GetActor(serial);
        }

        /// <summary>
        /// An actor on the board that is not on the local player's team.
        /// </summary>
        protected bool IsEnemy(ActorBase actor)
        {
            return actor != null && !MyInfo.Instance.IsOurTeam(actor);
        }

        /// <summary>
        /// The turn being played is the local player's.
        /// </summary>
        protected bool IsOurTurn()
        {
            return MyInfo.Instance.IsOurTeam(_actorContainer.CurrentTurnActor);
        }
    }
}
