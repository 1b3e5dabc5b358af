// Stands in for the Unity engine's rendering, animation, particle and audio pieces: state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class Event
    {
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class Mesh : Object
    {
        /// <summary>
        /// These stay null until Clear runs or they are set, whereas a new Unity mesh gives empty
        /// arrays. The getters also hand back the stored array itself, where Unity's return a copy.
        /// </summary>
        public Vector3[] vertices { get; set; }

        public Vector2[] uv { get; set; }

        public int[] triangles { get; set; }

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public sealed class TrailRenderer : Component
    {
        public void Clear()
        {
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public sealed class ParticleSystem : Component
    {
        private bool _playing;
        private float _simulationSpeed = 1f;
        private MinMaxGradient _startColor = Color.white;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play()
        {
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public float simulationSpeed
            {
                get { return _system._simulationSpeed; }
                set { _system._simulationSpeed = value; }
            }

            public MinMaxGradient startColor
            {
                get { return _system._startColor; }
                set { _system._startColor = value; }
            }
        }

        public struct MinMaxGradient
        {
            private Color _color;

            public Color color
            {
                get { return _color; }
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient { _color = color };
            }
        }
    }

    public sealed class AnimationClip : Object
    {
    }

    public sealed class AnimationState
    {
        public float speed { get; set; } = 1f;
    }

    public sealed class Animation : Behaviour
    {
        [NonSerialized]
        private Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
        private string _playing;

        public AnimationClip clip { get; set; }

        /// <summary>
        /// Any name gets a state, created on first use, whereas Unity gives null for a name the
        /// component has no clip for.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!_states.TryGetValue(name, out var state))
                {
                    _states[name] = state = new AnimationState();
                }
                return state;
            }
        }

        /// <summary>
        /// This always reports success and only records the name, whereas Unity returns false when
        /// there is no animation by that name.
        /// </summary>
        public bool Play(string animation)
        {
            _playing = animation;
            return true;
        }

        public void Stop()
        {
            _playing = null;
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public sealed class Animator : Behaviour
    {
        private string _state;

        public void Play(string stateName)
        {
            _state = stateName;
        }
    }

    /// <summary>No animator state machine runs here, so nothing calls these.</summary>
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>Seconds; settable here so that placeholder clips can have a length.</summary>
        public float length { get; set; }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public float time { get; set; }

        /// <summary>
        /// This turns false only through Stop or Pause. A clip that is not looping never ends here,
        /// while Unity's flag drops when playback finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayDelayed(float delay)
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = true;
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Nothing from this namespace is used; a type makes the namespace exist for its using line.</summary>
    internal static class NamespaceMarker
    {
    }
}
