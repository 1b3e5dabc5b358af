/*
 * Plays one configured sound as a GameObject that removes itself when done. Init copies the clip,
 * mixer group, loop, volume and pitch from an AudioMutation onto an AudioSource, adding one if
 * missing. Attach places the object and reserves a start. The first UpdateAudio call after that
 * starts playback; later calls count elapsed time until a non-looping sound passes its play
 * window, when Detach destroys the object and its former parent.
 */
using UnityEngine;

namespace Effect
{
    /// <summary>
    /// 사운드 인스턴스
    /// </summary>
    [System.Serializable]
    public class AudioEntity : MonoBehaviour
    {
        /// <summary>
        /// Set by Init(AudioMutation) and read by the parameterless Init, StartEffect and
        /// UpdateAudio, so it must be assigned before any of them run.
        /// </summary>
        AudioMutation _mutationInfo;

        /// <summary>
        /// Set by either Attach overload and cleared by the next UpdateAudio, which turns it into
        /// exactly one StartEffect call.
        /// </summary>
        bool _reserved;
        bool _attached;

        float _elapsedTime;

        string _path;

        AudioSource _audio;

        public bool IsAttached => _attached;
        public float ElapsedTime => _elapsedTime;
        public bool IsPaused { get; private set; }

        protected AudioClip Clip;
        protected Transform AttachTarget;

        public void Init(AudioMutation mutation)
        {
            _mutationInfo = mutation;
            Init();
        }

        public void Init()
        {
            this.transform.position = Vector3.zero;
            this.transform.localPosition = Vector3.zero;

            if (_audio == null)
                _audio = this.gameObject.AddComponent<AudioSource>();

            if (_audio != null)
            {
                _audio.outputAudioMixerGroup = _mutationInfo.OutputMixer;

                // A direct clip wins over the localizable path; with neither, the source keeps
                // whatever clip it already had.
                if (_mutationInfo.Clip != null)
                {
                    _audio.clip = _mutationInfo.Clip;
                }
                else if (!string.IsNullOrEmpty(_mutationInfo.LocalizableClipPath))
                {
                    _audio.clip = BundleManager.LoadLocalizable<AudioClip>(_mutationInfo.LocalizableClipPath);
                    if (_audio.clip == null)
                        Debug.LogWarning($"Localizable Audio clip not found, Path : {_mutationInfo.LocalizableClipPath}");
                }

                _audio.loop = _mutationInfo.IsLoop;
                _audio.volume = _mutationInfo.Volume;
                _audio.pitch = _mutationInfo.Pitch;

                _audio.Stop();
            }
        }

        public void Attach(GameObject target)
        {
            if (_attached)
                return;

            // With no target the entity counts as attached to itself, but _reserved stays false,
            // so UpdateAudio does not start playback on this path.
            if (target == null)
            {
                _attached = true;
                AttachTarget = this.transform;
                return;
            }

            // The wrapper starts at the origin with identity rotation and unit scale, so the
            // sound's final pose comes only from the target copy below.
            var parent = new GameObject($"{this.gameObject.name}(parent)");
            parent.transform.position = Vector3.zero;
            parent.transform.rotation = Quaternion.identity;
            parent.transform.localScale = Vector3.one;

            this.transform.parent = parent.transform;
            this.transform.localPosition = Vector3.zero;
            this.transform.localRotation = Quaternion.identity;


            // An AttachTarget kept from an earlier call takes precedence over the target passed
            // in.
            if (AttachTarget == null)
                AttachTarget = target.transform;
            parent.transform.parent = AttachTarget.transform;
            this.transform.position = AttachTarget.transform.position;
            this.transform.rotation = AttachTarget.transform.rotation;

            _attached = true;
            _reserved = true;
        }

        public void Attach(Vector3 worldPos)
        {
            this.transform.position = worldPos;
            this.transform.localRotation = Quaternion.identity;

            _attached = true;
            _reserved = true;
        }

        public void Detach()
        {
            if (_attached == false)
                return;

            // Captured before unparenting so the wrapper made by Attach(GameObject) is destroyed
            // together with this object.
            var parent = this.transform.parent;

            this.transform.parent = null;

            if (_audio != null) _audio.Stop();

            _attached = false;

            this.gameObject.SetActive(false);
            this.transform.SetParent(null);
            Destroy(this.gameObject);

            if (parent != null)
                Destroy(parent.gameObject);
        }

        public void StartEffect()
        {
            if (_audio == null)
            {
                Debug.LogWarning($"AudioSource is null, Entity Name : {this.name}");
                return;
            }

            if (_audio.clip == null)
            {
                Detach();
                return;                
            }

            float startTime = _mutationInfo.StartTime;

            // Example: a StartTime of 3 on a 2-second clip falls back to 0, so the clip plays from
            // its start.
            if (_mutationInfo.StartTime >= _audio.clip.length)
            {
                startTime = 0;
                Debug.LogWarning($"StartTime must smaller then AudioClip length. Entity Name : {this.name}");
            }

            _audio.time = startTime;
            // UpdateAudio adds the same DelayTime to its play window, so the waiting time does not
            // shorten the sound.
            _audio.PlayDelayed(_mutationInfo.DelayTime);
        }

        public void SetSpeed(float rate)
        {
            // Only the pitch changes; _elapsedTime still advances by raw deltaTime, so the detach
            // time does not follow the rate.
            _audio.pitch = rate;
        }

        public void UpdateAudio(float deltaTime)
        {
            // The first update after Attach only starts playback and returns, so that tick's
            // deltaTime is not counted.
            if (_reserved)
            {
                _reserved = false;
                StartEffect();
                return;
            }

            // Paused time is not counted, so the auto-detach cannot fire during a pause.
            if (IsPaused)
                return;

            _elapsedTime += deltaTime;

            if (_mutationInfo.IsLoop == false)
            {
                // Example: PlayTime 0, a 1.5-second clip and DelayTime 0.5 give a 2-second window.
                // The first update with _elapsedTime above 2 detaches. Looping sounds skip this
                // and last until Detach is called elsewhere.
                float playTime = _mutationInfo.PlayTime;
                if (playTime == 0f && _audio.clip != null)
                    playTime = _audio.clip.length;

                playTime += _mutationInfo.DelayTime;

                if (_elapsedTime > playTime)
                    Detach();
            }
        }

        public void Pause()
        {
            // IsPaused is set only while the source is actually playing.
            if (_audio.isPlaying == false)
                return;

            IsPaused = true;
            _audio.Pause();
        }

        public void Resume()
        {
            if (_audio.isPlaying)
                return;

            IsPaused = false;
            _audio.UnPause();
        }
    }
}
