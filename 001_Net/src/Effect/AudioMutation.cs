using System;
using UnityEngine;
using UnityEngine.Audio;

namespace Effect
{
    /// <summary>
    /// One variant of a composite sound: its clip, how it plays, and when it starts and ends.
    /// </summary>
    [Serializable]
    public class AudioMutation
    {
        public AudioClip Clip;
        public string LocalizableClipPath;
        public AudioMixerGroup OutputMixer;
        public bool IsLoop;
        public float Volume = 1f;
        public float Pitch = 1f;
        public float StartTime;
        public float DelayTime;
        public float PlayTime;
    }
}
