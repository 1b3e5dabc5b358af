using System.Collections;
using System.Collections.Generic;
using Common.StaticData;
using UnityEngine;
using Utility;

namespace Effect
{
    /// <summary>
    /// Plays the visual and audio effects of a path pair under one serial, 0 meaning nothing
    /// played; the effect instances come from pools and go back when they finish.
    /// </summary>
    public class EffectManager : SingletonMonoBehaviour<EffectManager>
    {
        private readonly SerialIssuer _serialIssuer = new SerialIssuer();
        private readonly EffectPool _effectPool = new EffectPool();
        private readonly VaPool _soundPrefabs = new VaPool();
        private readonly AudioDuplicationManager _duplication = new AudioDuplicationManager();
        private readonly Dictionary<int, EffectController> _effects = new Dictionary<int, EffectController>();
        private readonly Dictionary<int, AudioController> _sounds = new Dictionary<int, AudioController>();

        /// <summary>
        /// Plays the effect on the target and its sound with it.
        /// </summary>
        public int Attach(GameObject target, VAPathInfo path)
        {
            if (path == null)
                return 0;

            var serial = _serialIssuer.Issue();
            var effect = TakeEffect(path.Visual, serial);
            if (effect != null)
                effect.Attach(target);

            var sound = TakeSound(path.Audio, serial);
            if (sound != null)
                sound.Attach(target);

            return effect == null && sound == null ? 0 : serial;
        }

        /// <summary>
        /// Plays the effect and its sound at a world point, the effect turned as the owner is.
        /// </summary>
        public int Attach(Transform owner, Vector3 worldPos, VAPathInfo path)
        {
            if (path == null)
                return 0;

            var serial = _serialIssuer.Issue();
            var effect = TakeEffect(path.Visual, serial);
            if (effect != null)
            {
                // The controller's own object is the anchor that its parts attach to.
                effect.transform.position = worldPos;
                effect.transform.rotation = owner.rotation;
                effect.Attach(effect.gameObject);
            }

            var sound = TakeSound(path.Audio, serial);
            if (sound != null)
                sound.Attach(worldPos);

            return effect == null && sound == null ? 0 : serial;
        }

        /// <summary>
        /// Lets go of the effect's target; parts placed in the world play on until the effect's
        /// time ends, and the sound stops.
        /// </summary>
        public void Detach(int serial)
        {
            EffectController effect;
            if (_effects.TryGetValue(serial, out effect))
                effect.Detach();

            AudioController sound;
            if (_sounds.TryGetValue(serial, out sound))
                sound.Detach();
        }

        public void TryApplyTeamColor(int serial, GameObject teamObject)
        {
            EffectController effect;
            if (teamObject != null && _effects.TryGetValue(serial, out effect))
                effect.ApplyTeamColor(teamObject.transform, true);
        }

        public void PlayUISound(string path)
        {
            var sound = TakeSound(path, _serialIssuer.Issue());
            if (sound != null)
                sound.Attach(gameObject);
        }

        /// <summary>
        /// Ends every effect still running, for a newly loaded scene.
        /// </summary>
        public void Clear()
        {
            foreach (var effect in new List<EffectController>(_effects.Values))
                effect.FinishEffect(true);
            foreach (var sound in new List<AudioController>(_sounds.Values))
                sound.Detach();
        }

        /// <summary>
        /// Detaches the part once its play time has passed.
        /// </summary>
        public Coroutine StartWaitDestroy(EffectEntity entity, float seconds)
        {
            return StartCoroutine(WaitDestroy(entity, seconds));
        }

        private IEnumerator WaitDestroy(EffectEntity entity, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            entity.Detach();
        }

        private EffectController TakeEffect(string path, int serial)
        {
            var prefab = string.IsNullOrEmpty(path) ? null : BundleManager.Load<GameObject>(path);
            if (prefab == null)
                return null;

            var effect = _effectPool.Take(prefab).GetComponent<EffectController>();
            effect.transform.SetParent(transform, false);
            effect.OnFinishEffect += OnFinishEffect;
            effect.InitEffect(_effectPool, serial);
            _effects.Add(serial, effect);
            return effect;
        }

        /// <summary>
        /// A sound of the path, unless one of it is still inside its duplication window.
        /// </summary>
        private AudioController TakeSound(string path, int serial)
        {
            if (string.IsNullOrEmpty(path) || !_duplication.CanPlay(path))
                return null;

            var instance = _soundPrefabs.Take(path);
            if (instance == null)
                return null;

            var sound = instance.GetComponent<AudioController>();
            sound.transform.SetParent(transform, false);
            sound.OnStartAudio += _duplication.OnStartAudio;
            sound.OnFinishAudio += OnFinishAudio;
            sound.InitAudio(serial);
            _duplication.AddPlayingController(path, sound);
            _sounds.Add(serial, sound);
            return sound;
        }

        private void OnFinishEffect(EffectController effect)
        {
            effect.OnFinishEffect -= OnFinishEffect;
            _effects.Remove(effect.Serial);
            _effectPool.Return(effect.gameObject);
        }

        private void OnFinishAudio(AudioController sound)
        {
            _sounds.Remove(sound.Serial);
            Destroy(sound.gameObject);
        }
    }
}
