namespace Types {
  /// <summary>
  /// Auto is the zero default, so an unset value uses hardcoded hosts.
  /// </summary>
  public enum HostRetrieveType {
    Auto,    // 하드코드인 MAIN_HOSTS 쓰기
    Specify, // 다른 서버 쓰기
  }
}
