namespace Common.Simulation {
    /// <summary>
    /// From Frame on, a move slows by DampingSpeed instead of its speed-based damping.
    /// </summary>
    public class MoveExtendInfo {
        public int Frame;
        public float DampingSpeed;
    }
}
