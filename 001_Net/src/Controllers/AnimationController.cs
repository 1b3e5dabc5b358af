using System.Collections;
using Common.StaticInfo;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Plays an actor's animator states. No clip lengths are known here, so a state counts as
    /// playing for the time the design data gives it, and for none otherwise.
    /// </summary>
    public class AnimationController
    {
        private readonly Animator _animator;
        private float _finishTime;

        public AnimationController(Animator animator)
        {
            _animator = animator;
        }

        public void Play(string stateName, float seconds)
        {
            if (_animator != null)
            {
                _animator.Play(stateName);
            }
            _finishTime = Time.time + seconds;
        }

        /// <summary>
        /// The summoner calls up the monster of a position, for the time a capsule takes to open.
        /// </summary>
        public void Summon(int positionIndex)
        {
            Play("Summon" + positionIndex, StaticInfoManager.Instance.DirectingInfo.Revive.CapsuleAnimationTime);
        }

        public void Skill_Attack(int animationIndex)
        {
            Play("Skill_Attack" + animationIndex, 0f);
        }

        public IEnumerator WaitUntilAnimationFinish()
        {
            while (Time.time < _finishTime)
            {
                yield return null;
            }
        }

        public IEnumerator RandomIdleAnimation(int waitSeconds, string animationId)
        {
            yield return new WaitForSeconds(waitSeconds);
            Play(animationId, 0f);
        }
    }
}
