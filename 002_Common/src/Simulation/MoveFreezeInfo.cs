namespace Common.Simulation {
    /// <summary>
    /// Frames of a move that run at Speed times the normal rate.
    /// </summary>
    public class MoveFreezeInfo {
        public int StartFrame;
        public int EndFrame;
        public float Speed;
    }
}
