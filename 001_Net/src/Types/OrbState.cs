namespace Types {
  /// <summary>
  /// Locked is the zero default, so an unset orb state reads Locked.
  /// </summary>
  public enum OrbState {
    /// <summary>
    /// 잠금 상태
    /// </summary>
    Locked,
    /// <summary>
    /// 구슬이 소켓에 도킹된 상태
    /// </summary>
    Unlocking,
    /// <summary>
    /// 구슬이 해금된 상태
    /// </summary>
    Unlocked,
  }
}
