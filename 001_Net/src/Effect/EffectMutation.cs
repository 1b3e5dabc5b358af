using System;
using UnityEngine;

namespace Effect
{
    /// <summary>
    /// One part of a composite effect: its prefab, when it starts and how long it plays, and where
    /// it sits on the target.
    /// </summary>
    [Serializable]
    public class EffectMutation
    {
        public GameObject EffectPrefab;
        public float StartTime;
        public float PlayTime;
        public bool IsLoop;
        public string BoneName;
        public Vector3 Offset;
        public bool FixedOffset;
        public Vector3 Rotation;
        public Vector3 Scale = Vector3.one;
        public bool FreezePosition;
        public bool FreezeRotation;
        public bool FreezeScale;
    }
}
