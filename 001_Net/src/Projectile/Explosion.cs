using System;
using System.Collections;
using Common.StaticData;
using Effect;
using UnityEngine;

namespace Projectile
{
    /// <summary>
    /// An explosion of a radius at a point, showing its effect for its alive time; it can follow its
    /// target while it lasts.
    /// </summary>
    public class Explosion : MonoBehaviour
    {
        private VAPathInfo _effectPath;
        private ActorBase _target;
        private bool _isFollow;

        public Action OnDone;
        public Action OnEffectAttached;

        public void Init(VAPathInfo effectPath)
        {
            _effectPath = effectPath;
        }

        /// <summary>
        /// The damage is dealt by the skill's results, not here.
        /// </summary>
        public void Active(ActorBase target, float damage, float aliveTime, float radius, Vector3 position, bool isFollow)
        {
            _target = target;
            _isFollow = isFollow;
            transform.position = position;
            transform.localScale = Vector3.one * radius;
            StartCoroutine(ExplodeRoutine(aliveTime));
        }

        private IEnumerator ExplodeRoutine(float aliveTime)
        {
            var effectSerial = EffectManager.Instance.Attach(gameObject, _effectPath);
            OnEffectAttached?.Invoke();
            yield return new WaitForSeconds(aliveTime);
            EffectManager.Instance.Detach(effectSerial);
            _target = null;
            OnDone?.Invoke();
        }

        private void Update()
        {
            if (_isFollow && _target != null)
            {
                transform.position = _target.transform.position;
            }
        }
    }
}
