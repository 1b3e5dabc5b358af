using System.Collections;
using System.Collections.Generic;
using Cameras;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using Controllers;
using Effect;
using Events;
using UnityEngine;

namespace Skill
{
    /// <summary>
    /// A skill at work on the arena. Its owner activates it and then hands it the server's results;
    /// it hears of the owner's normal hits and arrival, runs in the fixed frames and counts down the
    /// turns until it ends. IsDoing holds the shot's end back while the skill still plays.
    /// </summary>
    public abstract class SkillImpl : MonoBehaviour
    {
        protected Common.StaticData.Skill.SkillInfo _intergrateInfo;
        protected List<SkillResultInfo> _resultInfos = new List<SkillResultInfo>();
        protected int _remainTurn;
        protected int _index;
        protected float _time;

        public int Id { get; private set; }

        public int Level { get; private set; }

        public bool IsDoing { get; protected set; }

        /// <summary>
        /// Set once the skill has ended; its owner lets go of it.
        /// </summary>
        public bool IsEnd { get; private set; }

        public Actor Owner { get; protected set; }

        public virtual void SetInfo(int id, int level, int serial)
        {
            Id = id;
            Level = level;
            _intergrateInfo = StaticInfoManager.Instance.SkillInfos[id];
        }

        public virtual void SetSkillResult(List<SkillResultInfo> infos)
        {
            _resultInfos = infos;
            _index = 0;
        }

        public virtual void ActiveSkill(Actor owner)
        {
            Owner = owner;
            IsDoing = true;
            _time = 0f;
            _index = 0;
        }

        /// <summary>
        /// The owner's summoner casts the skill: its attack animation, speech and bubble, and the
        /// cast effect once the attack starts.
        /// </summary>
        public virtual void DoAttackSkillAction()
        {
            var summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);
            summoner.AnimationController.Skill_Attack(_intergrateInfo.SummonerSkillAttackAnimationIndex);
            EffectManager.Instance.PlayUISound(_intergrateInfo.ShotAction.SpeechSoundCollection.Get(summoner.Id));
            StartCoroutine(ShowSpeechBubble());
            StartCoroutine(AttachEffect(_intergrateInfo.ShotAction.SkillAtk_StartTime, _intergrateInfo.ShotAction.SkillAtk_Summoner_Effect_Path?.GetValue()));
        }

        public virtual void Hit(ActorBase defender, bool isBackAttack)
        {
        }

        public virtual void Arrived()
        {
        }

        public virtual void UpdateAction(int frameCount)
        {
        }

        /// <summary>
        /// Each turn that ends takes one from the skill's remaining turns.
        /// </summary>
        public virtual void TurnEnd(TeamType currentTurnTeam)
        {
            _remainTurn--;
        }

        /// <summary>
        /// Its coroutines may still finish, such as a size going back.
        /// </summary>
        public void SkillEnd()
        {
            IsDoing = false;
            IsEnd = true;
        }

        public void DoHitCameraShake()
        {
            CameraShaker.Instance.StartShake(_intergrateInfo.HitCameraShakeId);
        }

        public void DoNoHitCameraShake()
        {
            CameraShaker.Instance.StartShake(_intergrateInfo.NoHitCameraShakeId);
        }

        /// <summary>
        /// The owner's summoner says the skill's message after the bubble delay of the directing data.
        /// </summary>
        public IEnumerator ShowSpeechBubble()
        {
            yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.Skill.SpeechBubbleDelay);
            EventSystem.Instance.SendMessage(EventAttributeType.OnShowSpeechBubble,
                new OnShowSpeechBubbleParam(Owner.GetActorContainer().GetSummoner(Owner.Team).Serial, _intergrateInfo.ActionMessage));
        }

        /// <summary>
        /// Shows the effect on the owner's summoner after the delay.
        /// </summary>
        public IEnumerator AttachEffect(float delay, VAPathInfo effectPath)
        {
            yield return new WaitForSeconds(delay);
            EffectManager.Instance.Attach(Owner.GetActorContainer().GetSummoner(Owner.Team).gameObject, effectPath);
        }
    }
}
