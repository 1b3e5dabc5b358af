using System;
using Utility;

namespace Pool
{
    /// <summary>
    /// Holds the data assets the scenes share, such as the curves of the arena's directing.
    /// </summary>
    public class ScriptableObjectSharer : SingletonMonoBehaviour<ScriptableObjectSharer>
    {
        [Serializable]
        public class Curves
        {
            public UnityEngine.AnimationCurve ChangeSizeCurve;
        }

        public Curves AnimationCurves;
    }
}
