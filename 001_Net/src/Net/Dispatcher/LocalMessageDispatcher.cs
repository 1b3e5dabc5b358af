using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Google.Protobuf;
using Net.Utility;
using UnityEngine;

namespace Net.Dispatcher
{
  /// <summary>
  /// Local Message Dispatcher<br/>
  /// ProtoBuffer를 이용한 메시지 전달 방식.<br/>
  /// set 안에 있는 오브젝트들에게 Binding Attribute가 있는 메소드를 찾아서 invoke 시킨다.
  /// 
  /// assign message to handler.
  /// 
  /// set 안에 있는 T 가 가진 메소드중 메시지 핸들러를 셋업한다,
  /// 이 때 메시지 핸들러는 invoke 될 대리자와, 바이트배열로 넘어온 메시지를 파싱할 파서가 포함된다.
  /// </summary>
  public class LocalMessageDispatcher : IDispatcher
  {
    /// <summary>
    /// Keyed by the hash of the message's full descriptor name, so there is one handler per message
    /// type.
    /// </summary>
    private readonly Dictionary<int, IMessageHandler> _messageHandlers = new Dictionary<int, IMessageHandler>();
    /// <summary>
    /// Keyed by handler instance, so each handler has at most one checker.
    /// </summary>
    private readonly Dictionary<IMessageHandler, IDispatchCheckHandler> _dispatchCheckers =
      new Dictionary<IMessageHandler, IDispatchCheckHandler>();

    /// <summary>
    /// First in, first out. A held message blocks every message behind it.
    /// </summary>
    private readonly Queue<MessageHolder> _messageQueue = new Queue<MessageHolder>();

    /// <summary>
    /// Seconds left until the next "Can not dispatch" log line.
    /// </summary>
    private float _cantDispatchMessageTime = 5f;

    /// <summary>
    /// 현재 리시버 집합에 의한 핸들러들을 지운다.<br/>
    /// Clear handlers by registered receiver.
    /// </summary>
    public void ClearAllHandlers()
    {
      _messageHandlers.Clear();
      _dispatchCheckers.Clear();
      _messageQueue.Clear();
    }
    
    /// <summary>
    /// 핸들러들을 등록한다.<br/>
    /// Register handlers.
    /// </summary>
    /// <param name="target">Automatic discovery</param>
    public void RegisterHandler(object target)
    {
      // Handlers must be registered first, because a checker throws if its message has no handler
      // yet.
      RegisterMessageHandler(target);
      RegisterDispatchChecker(target);
    }

    /// <summary>
    /// Poll Message<br/>
    /// 큐에 저장된 메시지 중 유효한 메시지들을 실제 전송 시도한다.
    /// </summary>
    public void PollMessage()
    {
      // Stops at the first held message. Later messages wait even if they could be delivered,
      // which keeps the arrival order.
      while (_messageQueue.Count > 0)
      {
        var request = _messageQueue.Peek();
        if (_dispatchCheckers.ContainsKey(request.Handler) &&
            _dispatchCheckers[request.Handler].CanDispatch(request.Message) == false)
        {
          // Unscaled time keeps the interval unaffected by Time.timeScale. At 60 fps each poll
          // subtracts about 0.0167, so a log appears about every 5 s.
          _cantDispatchMessageTime -= Time.unscaledDeltaTime;
          if (_cantDispatchMessageTime <= 0f)
          {
            Debug.Log(string.Format("Can not dispatch {0}", request.Message.Descriptor.FullName));

            // The countdown is reset only here, so time left over from an earlier hold carries
            // over to the next.
            _cantDispatchMessageTime = 5f;
          }
          break;
        }

        Debug.Log(string.Format("Dispatch [{0}]", request.Message.Descriptor.Name));
        // Removed before the call, so a handler that throws leaves nothing at the head to repeat.
        _messageQueue.Dequeue();
        request.Call();
      }
    }

    private void RegisterMessageHandler(object target)
    {
      // Only public instance methods are scanned.
      var methods =
        target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public);
      foreach (var method in methods)
      {
        var attribute =
          method.GetCustomAttributes(typeof (BindMessageAttribute), false).SingleOrDefault() as BindMessageAttribute;
        if (attribute != null)
        {
          // The method must take exactly one message parameter and return void, or delegate
          // creation fails.
          var argumentType = method.GetParameters()[0].ParameterType;
          var handlerType = typeof (Action<>);
          var constructed = handlerType.MakeGenericType(argumentType);
          var handlerDelegate = Delegate.CreateDelegate(constructed, target, method);

          var messageHandlerType = typeof (MessageHandler<>);
          var messageHandlerConstructedType = messageHandlerType.MakeGenericType(argumentType);
          var messageHandler =
            (IMessageHandler)Activator.CreateInstance(messageHandlerConstructedType, new object[] { handlerDelegate });

          // The message type needs a public parameterless constructor. The instance is used only
          // to read its descriptor.
          var packet = (IMessage)Activator.CreateInstance(argumentType);
          messageHandler.Parser = packet.Descriptor.Parser;
          messageHandler.HashCode = StringUtil.GetHashCode(packet.Descriptor.FullName);

          Debug.Log(string.Format("Packet Name : {0} , Hash : {1}", packet.Descriptor.FullName, messageHandler.HashCode));

          // Two message names with equal hashes also end up here.
          if (_messageHandlers.ContainsKey(messageHandler.HashCode))
          {
            throw new AlreadyMessageBindingException(messageHandler.HashCode);
          }

          _messageHandlers.Add(messageHandler.HashCode, messageHandler);
        }
      }
    }

    /// <summary>
    /// Register dispatch check method by refelction support.<br/>
    /// 리플렉션을 이용한 파이어 이벤트 체크 메소드들의 등록.
    /// </summary>
    /// <param name="target"></param>
    public void RegisterDispatchChecker(object target)
    {
      var methods =
        target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public);
      foreach (var method in methods)
      {
        var attribute =
          method.GetCustomAttributes(typeof (CheckDispatchMethodAttribute), false).SingleOrDefault() as
            CheckDispatchMethodAttribute;
        if (attribute != null)
        {
          // A checker must take the message type and return bool.
          var argumentType = method.GetParameters()[0].ParameterType;
          var handlerType = typeof (Func<,>);
          var constructed = handlerType.MakeGenericType(argumentType, typeof (bool));
          var handlerDelegate = Delegate.CreateDelegate(constructed, target, method);

          var dispatchCheckerType = typeof (DispatchCheckHandler<>);
          var dispatchCheckerConstructedType = dispatchCheckerType.MakeGenericType(argumentType);
          var dispatchChecker =
            (IDispatchCheckHandler)
            Activator.CreateInstance(dispatchCheckerConstructedType, new object[] { handlerDelegate });

          var packet = (IMessage)Activator.CreateInstance(argumentType);
          dispatchChecker.Parser = packet.Descriptor.Parser;
          dispatchChecker.HashCode = StringUtil.GetHashCode(packet.Descriptor.FullName);

          Debug.Log(string.Format("DispatchChecker Packet Name : {0} , Hash : {1}", packet.Descriptor.FullName,
                                  dispatchChecker.HashCode));

          if (_messageHandlers.ContainsKey(dispatchChecker.HashCode) == false)
          {
            throw new Exception(string.Format("Message not binded, {0}", packet.Descriptor.FullName));
          }

          var messageHandler = _messageHandlers[dispatchChecker.HashCode];

          if (_dispatchCheckers.ContainsKey(messageHandler))
          {
            throw new AlreadyMessageBindingException(dispatchChecker.HashCode);
          }

          _dispatchCheckers.Add(messageHandler, dispatchChecker);
        }
      }
    }

    /// <summary>
    /// Add Message Holder<br/>
    /// 큐에 메시지홀더 집어넣기.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="hash"></param>
    public void AddMessage(IMessage message, int hash)
    {
      // Throws KeyNotFoundException for an unbound hash. Delivery happens only in PollMessage.
      _messageQueue.Enqueue(new MessageHolder {Message = message, Handler = _messageHandlers[hash]});
    }

    /// <summary>
    /// Get Parser by hashcode<br/>
    /// 해쉬코드로 파서 찾기.<br/>
    /// for net protocol buffers parser. 네트워크 프로토콜버퍼용 파서.
    /// </summary>
    /// <param name="hashCode"></param>
    /// <returns></returns>
    public MessageParser GetParserByHashCode(int hashCode)
    {
      if (_messageHandlers.ContainsKey(hashCode) == false)
      {
        throw new NoBoundedMessageException(hashCode);
      }

      return _messageHandlers[hashCode].Parser;
    }
  }
}
