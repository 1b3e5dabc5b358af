namespace Net.Dispatcher
{
  /// <summary>
  /// Message Binding Attribute<br/>
  /// 메시지 바인딩 어트리뷰트
  /// </summary>
  public class BindMessageAttribute : System.Attribute
  {
  }
}
