namespace Events
{
    public class OnArenaRecoveringParam : EventParamType
    {
        /// <summary>
        /// False when the replay of a recovered match starts, true when it has caught up.
        /// </summary>
        public bool IsFinished;

        public OnArenaRecoveringParam(bool isFinished)
        {
            IsFinished = isFinished;
        }
    }
}
