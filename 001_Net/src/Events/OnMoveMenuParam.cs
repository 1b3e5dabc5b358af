using UI2.Lobby.Common;

namespace Events
{
    public class OnMoveMenuParam : EventParamType
    {
        public BottomMenu.SceneName Scene;
        /// <summary>
        /// The tab to show in the menu's screen.
        /// </summary>
        public int SubIndex;

        public OnMoveMenuParam(BottomMenu.SceneName scene, int subIndex)
        {
            Scene = scene;
            SubIndex = subIndex;
        }
    }
}
