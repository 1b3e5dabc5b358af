// Stands in for the Unity engine's Time.
namespace UnityEngine
{
    /// <summary>Set by Runtime each frame; deltaTime is fixedDeltaTime inside FixedUpdate.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time
        {
            get { return (float)Runtime.Now; }
        }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }
    }
}
