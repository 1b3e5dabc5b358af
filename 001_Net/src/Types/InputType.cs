namespace Types {
  /// <summary>
  /// InputType.TypeA : 소환수를 선택하고 슈팅 방향을 입력하면 즉시 발동
  /// InputType.TypeB : 소환수를 선택하면 발사 UI가 활성화 된다. 슈팅 방향과 기타 옵션을 조절한 뒤 발동
  /// </summary>
  public enum InputType {
    /// <summary>
    /// TypeA is zero, so an unset input type behaves as TypeA.
    /// </summary>
    TypeA,
    TypeB
  }
}
