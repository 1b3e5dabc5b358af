// Stands in for the Unity engine's Input, Touch, Screen and Application.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; }

        public TouchPhase phase { get; }
    }

    /// <summary>State set by the host through EngineHost.</summary>
    public static class Input
    {
        internal static Vector3 _mousePosition;
        internal static bool _nextHeld;
        internal static bool _held;
        internal static bool _down;
        internal static bool _up;

        /// <summary>Takes the pointer state the host set for this frame.</summary>
        internal static void NextFrame()
        {
            _down = _nextHeld && !_held;
            _up = !_nextHeld && _held;
            _held = _nextHeld;
        }

        /// <summary>The host has no touch screen.</summary>
        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static Vector3 mousePosition
        {
            get { return _mousePosition; }
        }

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _up;
        }
    }

    /// <summary>A fixed 1280x720 screen.</summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public static class Application
    {
        public static bool isMobilePlatform
        {
            get { return false; }
        }

        /// <summary>Only raises EngineHost.QuitRequested; the host decides to stop.</summary>
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }
}
