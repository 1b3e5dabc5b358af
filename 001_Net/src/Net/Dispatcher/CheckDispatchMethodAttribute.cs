namespace Net.Dispatcher
{
  /// <summary>
  /// Dispatch Check Attribute<br/>
  /// 메시지 디스패치 체크 어트리뷰트
  /// </summary>
  public class CheckDispatchMethodAttribute : System.Attribute
  {
  }
}
