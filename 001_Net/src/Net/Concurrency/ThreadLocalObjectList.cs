using System.Collections.Generic;
using System.Threading;

namespace Net.Concurrency
{
  /// <summary>
  /// Thread Local ObjectList.<br/>
  /// 스레드 로컬 오브젝트 리스트.
  /// </summary>
  public class ThreadLocalObjectList : List<object>
  {
    private static readonly ThreadLocal<ThreadLocalObjectList> Pool =
      new ThreadLocal<ThreadLocalObjectList>(() => { return new ThreadLocalObjectList(); });

    /// <summary>
    /// This thread's instance.<br/>
    /// 이 스레드의 인스턴스.
    /// </summary>
    /// <returns></returns>
    public static ThreadLocalObjectList NewInstance()
    {
      // Returns the same list on every call from one thread, so earlier contents remain until
      // cleared.
      var result = Pool.Value;
      return result;
    }
  }
}
