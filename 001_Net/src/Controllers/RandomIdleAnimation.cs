/*
 * Animator state behaviour that, on entering its state, starts a coroutine on the Summoner. The
 * coroutine plays one randomly chosen idle animation after a random wait. The behaviour stops that
 * coroutine on state exit. Summoner is not serialized and must be set at runtime.
 */
using UnityEngine;

namespace Controllers
{
    public class RandomIdleAnimation : StateMachineBehaviour
    {
        public System.Collections.Generic.List<string> AnimationIds = new System.Collections.Generic.List<string>();

        [System.NonSerialized]
        public Actor Summoner;

        public int BeginTime;

        public int EndTime;

        private Coroutine coroutine;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            if (Summoner == null) {
                return;
            }
            if (AnimationIds.Count == 0) {
                return;
            }

            // Integer Random.Range excludes the maximum: Begin 3 and End 6 give 3, 4 or 5. The
            // index likewise falls in 0 to Count − 1.
            int waitingTime = Random.Range(this.BeginTime, this.EndTime);
            int animationIndex = Random.Range(0, this.AnimationIds.Count);
            coroutine = Summoner.StartCoroutine(Summoner.AnimationController.RandomIdleAnimation(waitingTime, this.AnimationIds[animationIndex]));
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);

            if (coroutine != null) {
                // ReferenceEquals bypasses Unity's overloaded null test, so a destroyed but still
                // assigned Summoner still reaches StopCoroutine.
                if(ReferenceEquals(Summoner, null)) {
                    // 이미 state machine이 소멸했다.
                }
                else {
                    Summoner.StopCoroutine(coroutine);
                }
                // Cleared in both branches, so a later exit without a new entry does nothing.
                coroutine = null;
            }
        }
    }
}
