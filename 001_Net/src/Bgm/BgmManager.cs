/*
 * Plays background music one track at a time, taking instances by path from a pool, registering
 * each under an issued serial and parenting it under a persistent object made in Init. Play stops
 * everything running first; PlaySequence queues the remaining paths, and whenever a track finishes
 * or fails to load the next queued path is played. Mute and Unmute zero and restore the user's
 * configured volume rather than touching the players.
 */
using Common.StaticInfo;
using Common.Utility;
using Effect;
using Net.WWW;
using Net.WWW.Model;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Bgm
{
    public class BgmManager : SingletonMonoBehaviour<BgmManager>
    {
        /// <summary>
        /// Created in Init and kept across scene loads, so playing tracks survive scene changes.
        /// </summary>
        private GameObject _bgmParentObject = null;
        private float _originalVolume;
        /// <summary>
        /// Guards against a second Mute saving 0 as the volume to restore.
        /// </summary>
        private bool _isMuted;

        /// <summary>
        /// Keyed by the serial each controller receives in Play.
        /// </summary>
        private Dictionary<int, AudioController> _audioControllers = new Dictionary<int, AudioController>();
        private Queue<string> _waitingBgms = new Queue<string>();
        private SerialIssuer _serialIssuer = new SerialIssuer();
        private VaPool _bgmPrefabs = new VaPool();

        public override void Awake()
        {
            base.Awake();
        }

        public override void Init()
        {
            _bgmParentObject = new GameObject("BgmParent");
            DontDestroyOnLoad(_bgmParentObject);
        }

        #region 무음 처리
        public void Mute()
        {
            if (_isMuted)
                return;
            _isMuted = true;
            
            _originalVolume = GameManager.Instance.UserConfig.BgmVolume;
            GameManager.Instance.UserConfig.BgmVolume = 0.0f;
        }

        public void Unmute()
        {
            if (!_isMuted)
                return;
            _isMuted = false;

            GameManager.Instance.UserConfig.BgmVolume = _originalVolume;
        }
        #endregion
        
        #region Play
        /// <summary>
        /// Returns the new controller's serial, or 0 when the path fails to load.
        /// </summary>
        public int Play(string path)
        {
            // Only running controllers are stopped; the waiting queue is kept, so queued tracks
            // still follow this one.
            StopAll();

            var instance = _bgmPrefabs.Take(path);
            if (instance == null)
            {
                Debug.Log(string.Format("Bgm {0} load failed.", path));

                // 다음 bgm 을 바로 실행
                if (_waitingBgms.Count > 0)
                {
                    // A failed load moves straight to the next queued path, so one bad path
                    // doesn't halt a sequence.
                    Play(_waitingBgms.Dequeue());
                }

                return 0;
            }

            var controller = instance.GetComponent<AudioController>();
            controller.InitAudio(_serialIssuer.Issue());
            // The finish handler removes and destroys this controller and starts the next queued
            // track.
            controller.OnFinishAudio += OnFinishAudio;
            controller.Attach(_bgmParentObject);
            controller.transform.SetParent(_bgmParentObject.transform); 

            _audioControllers.Add(controller.Serial, controller);

            return controller.Serial;
        }

        public void PlaySequence(params string[] paths)
        {
            if (paths.Length == 0)
                return;

            // The queue isn't cleared, so these paths go after any still waiting.
            StopAll();

            // paths[0] is played right away below, so only the paths after it are queued.
            for (var i = 1; i < paths.Length; i++)
            {
                _waitingBgms.Enqueue(paths[i]);
            }

            Play(paths[0]);
        }
        #endregion

        #region Stop
        public void StopAll()
        {
            // Works on a copy of the values and skips entries Unity reports as null; unlike Stop,
            // controllers are detached here without being destroyed.
            var controllers = new List<AudioController>(_audioControllers.Values);
            for (var i = 0; i < controllers.Count; i++)
            {
                if (controllers[i] == null)
                    continue;

                controllers[i].Detach();
            }
            _audioControllers.Clear();
        }

        public void Stop(int serial)
        {
            // Unknown serials, including the 0 from a failed Play, are ignored.
            if (!_audioControllers.ContainsKey(serial))
                return;

            var controller = _audioControllers[serial];
            _audioControllers.Remove(serial);
            controller.Detach();
            Destroy(controller.gameObject);
        }
        #endregion

        #region Pause Resume
        public void Pause()
        {
            foreach (var controller in _audioControllers.Values)
            {
                controller.Pause();
            }
        }

        public void Resume()
        {
            foreach (var controller in _audioControllers.Values)
            {
                controller.Resume();
            }
        }
        #endregion

        void OnFinishAudio(AudioController controller)
        {
            controller.OnFinishAudio -= OnFinishAudio;
            _audioControllers.Remove(controller.Serial);
            Destroy(controller.gameObject);

            // 다음 bgm 실행시킴
            if (_waitingBgms.Count > 0)
            {
                Play(_waitingBgms.Dequeue());
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            StopAll();
        }
    }
}
