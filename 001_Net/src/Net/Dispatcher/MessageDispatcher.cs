/*
 * Turns incoming network frames into protobuf messages and passes them to handler methods found by
 * reflection. Registration scans an object's public instance methods marked [BindMessage] or
 * [CheckDispatchMethod]. Each is keyed by StringUtil.GetHashCode of its message type's full
 * protobuf name. The same key is read from the first four bytes of every frame to pick the parser.
 * ChannelRead and ChannelInactive only enqueue messages; handlers run later, in arrival order, on
 * whichever thread calls PollMessage. A dispatch checker can hold a message at the head of the
 * queue, and that holds back every message behind it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dratavex.Network.Protocol;
using Common.NLog;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Net.Buffers;
using Net.Channels;
using Net.Common;
using Net.Utility;
using UnityEngine;

namespace Net.Dispatcher
{
    public class MessageDispatcher : AbstractChannelHandler, IDispatcher
    {
        /// <summary>
        /// Shared between the channel callbacks, which enqueue, and PollMessage, which peeks and
        /// dequeues.
        /// </summary>
        private readonly ConcurrentQueue<MessageHolder> _messageQueue = new CompatibleConcurrentQueue<MessageHolder>();

        /// <summary>
        /// One handler per message type, keyed by the hash of the type's full protobuf name.
        /// </summary>
        private readonly Dictionary<int, IMessageHandler> _messageHandlers = new Dictionary<int, IMessageHandler>();

        /// <summary>
        /// Keyed by the handler instance rather than by hash, so each bound message type can have
        /// at most one checker.
        /// </summary>
        private readonly Dictionary<IMessageHandler, IDispatchCheckHandler> _dispatchCheckers = new Dictionary<IMessageHandler, IDispatchCheckHandler>();

        private readonly global::Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Seconds left before the next "Can not dispatch" log. It starts at 0, so the first
        /// blocked poll logs at once.
        /// </summary>
        private float _cantDispatchMessageTime;

        public MessageDispatcher()
        {
        }

        public void ClearAllHandlers()
        {
            _messageHandlers.Clear();

            _dispatchCheckers.Clear();

            // Pending messages are drained as well, so nothing queued is later dispatched to a
            // handler that was cleared.
            MessageHolder holder;
            while (_messageQueue.TryDequeue(out holder))
            {
            }
        }

        public void RegisterHandler(object target)
        {
            // Message handlers must be bound first, because RegisterDispatchChecker throws for any
            // message type that has no bound handler yet.
            RegisterMessageHandler(target);

            RegisterDispatchChecker(target);
        }

        public void RegisterMessageHandler(object target)
        {
            BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance;
            foreach (var methodInfo in target.GetType().GetMethods(bindingFlags))
            {
                var attribute = methodInfo.GetCustomAttributes(typeof(BindMessageAttribute), false).SingleOrDefault() as BindMessageAttribute;
                if (attribute == null)
                {
                    continue;
                }

                // The first parameter's type is the message type. The method must take exactly one
                // parameter and return void, or CreateDelegate throws.
                var parameter = methodInfo.GetParameters()[0];
                var paramType = parameter.ParameterType;
                var executor = Delegate.CreateDelegate(typeof(Action<>).MakeGenericType(paramType), target, methodInfo);

                IMessageHandler handler = (IMessageHandler) Activator.CreateInstance(typeof(MessageHandler<>).MakeGenericType(paramType), new object[]
                {
                    executor
                });

                // This instance is created only to reach its Descriptor, so the type needs a
                // public parameterless constructor.
                var message = (IMessage) Activator.CreateInstance(paramType);
                handler.Parser = message.Descriptor.Parser;
                handler.HashCode = StringUtil.GetHashCode(message.Descriptor.FullName);

                Debug.Log($"Packet Name : {message.Descriptor.FullName} , Hash : {handler.HashCode}");

                // Duplicates are checked across all registered objects. Methods handled earlier in
                // this loop stay registered when this throws.
                if (_messageHandlers.ContainsKey(handler.HashCode))
                {
                    throw new AlreadyMessageBindingException(handler.HashCode);
                }

                _messageHandlers.Add(handler.HashCode, handler);
            }
        }

        public void RegisterDispatchChecker(object target)
        {
            BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance;
            foreach (var methodInfo in target.GetType().GetMethods(bindingFlags))
            {
                var attribute = methodInfo.GetCustomAttributes(typeof(CheckDispatchMethodAttribute), false).SingleOrDefault() as CheckDispatchMethodAttribute;
                if (attribute == null)
                {
                    continue;
                }

                var parameter = methodInfo.GetParameters()[0];
                var paramType = parameter.ParameterType;
                // A checker must take the message type and return bool, matching Func<TMsg, bool>.
                var executor = Delegate.CreateDelegate(typeof(Func<,>).MakeGenericType(paramType, typeof(bool)), target, methodInfo);

                IDispatchCheckHandler handler = (IDispatchCheckHandler) Activator.CreateInstance(typeof(DispatchCheckHandler<>).MakeGenericType(paramType), new object[]
                {
                    executor
                });

                var message = (IMessage) Activator.CreateInstance(paramType);
                handler.Parser = message.Descriptor.Parser;
                handler.HashCode = StringUtil.GetHashCode(message.Descriptor.FullName);

                Debug.Log($"DispatchChecker Packet Name : {message.Descriptor.FullName} , Hash : {handler.HashCode}");

                // A checker is attached to an existing handler, looked up by the same hash.
                if (!_messageHandlers.ContainsKey(handler.HashCode))
                {
                    throw new Exception($"Message not binded, {message.Descriptor.FullName}");
                }

                var messageHandler = _messageHandlers[handler.HashCode];
                if (_dispatchCheckers.ContainsKey(messageHandler))
                {
                    throw new AlreadyMessageBindingException(handler.HashCode);
                }

                _dispatchCheckers.Add(messageHandler, handler);
            }
        }

        /// <summary>
        /// Throws NoBoundedMessageException for a hash that has no bound handler.
        /// </summary>
        public MessageParser GetParserByHashCode(int hashCode)
        {
            if (!_messageHandlers.ContainsKey(hashCode))
            {
                throw new NoBoundedMessageException(hashCode);
            }

            return _messageHandlers[hashCode].Parser;
        }

        public override void ChannelRead(Channel channel, object msg)
        {
            if (!(msg is IByteBuffer))
            {
                return;
            }

            var buffer = (IByteBuffer) msg;
            var readable = buffer.ReadableBytes;
            // Frames with fewer than 4 readable bytes cannot hold the type hash and are dropped
            // without notice.
            if (readable < 4)
            {
                return;
            }

            // The first 4 bytes are the message-type hash that handler.HashCode was built from.
            // The rest of the frame is the protobuf body.
            var messageType = buffer.ReadInt();

            readable = buffer.ReadableBytes;
            try
            {
                IMessage message;
                // The body is parsed straight from the single backing array, starting at the
                // reader index and covering all remaining readable bytes. Buffers spread over
                // several segments are rejected.
                if (buffer.IoBufferCount == 1)
                {
                    var arraySegment = buffer.GetIoBuffer(buffer.ReaderIndex, readable);
                    var codedInput = new Google.Protobuf.CodedInputStream(arraySegment.Array, arraySegment.Offset, readable);
                    message = GetParserByHashCode(messageType).ParseFrom(codedInput);
                }
                else
                {
                    throw new Exception("There is multiple io buffers.");
                }

                if (message == null)
                {
                    return;
                }

                // This lookup matches the one GetParserByHashCode already passed, because an
                // unknown hash would have thrown before this point.
                _messageQueue.Enqueue(new MessageHolder
                {
                    Message = message,
                    Handler = _messageHandlers[messageType]
                });
            }
            catch (Exception e)
            {
                // Parse and lookup failures pass on to the caller of ChannelRead.
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// A SessionClosed message is made up so that the close reaches handlers through the same
        /// queue, after the messages already received. A [BindMessage] handler for SessionClosed
        /// must be registered, or the indexer throws KeyNotFoundException.
        /// </summary>
        public override void ChannelInactive(Channel channel)
        {
            IMessage msg = new SessionClosed();
            int hashCode = StringUtil.GetHashCode(msg.Descriptor.FullName);
            
            _messageQueue.Enqueue(new MessageHolder
            {
                Message = msg,
                Handler = _messageHandlers[hashCode]
            });
        }

        public void PollMessage()
        {
            if (_messageQueue.IsEmpty)
            {
                return;
            }

            do
            {
                MessageHolder holder;
                if (!_messageQueue.TryPeek(out holder))
                {
                    return;
                }

                // If the head message fails its checker, the loop stops and leaves that message
                // queued. It is checked again on the next PollMessage, so order is kept.
                if (_dispatchCheckers.ContainsKey(holder.Handler) && !_dispatchCheckers[holder.Handler].CanDispatch(holder.Message))
                {
                    // Log throttle: at 60 polls per second, each blocked poll subtracts about
                    // 0.0167, so the message logs again after about 300 polls. The countdown is
                    // not reset when dispatching succeeds.
                    _cantDispatchMessageTime -= Time.unscaledDeltaTime;
                    if (_cantDispatchMessageTime <= 0)
                    {
                        Debug.Log($"Can not dispatch {holder.Message.Descriptor.FullName}");
                        _cantDispatchMessageTime = 5f;
                    }

                    break;
                }

                Debug.Log($"Dispatch [{holder.Message.Descriptor.Name}]");
                // The message is dequeued only after the check passes, so a held message is never
                // removed.
                _messageQueue.TryDequeue(out holder);
                holder.Call();
            } while (!_messageQueue.IsEmpty);
        }
    }

    /// <summary>
    /// Wraps a typed Action so handlers of any message type share one interface. Handle casts, and
    /// throws InvalidCastException if given another message type.
    /// </summary>
    class MessageHandler<TMsg> : IMessageHandler where TMsg : IMessage
    {
        public MessageHandler(Action<TMsg> handler)
        {
            Handler = handler;
        }

        public Action<TMsg> Handler { get; set; }

        public MessageParser Parser { get; set; }
        public int HashCode { get; set; }

        public void Handle(IMessage message)
        {
            Handler((TMsg) message);
        }
    }

    /// <summary>
    /// Same wrapping for checkers: CanDispatch casts the message and returns the bound method's
    /// verdict.
    /// </summary>
    class DispatchCheckHandler<TMsg> : IDispatchCheckHandler where TMsg : IMessage
    {
        public DispatchCheckHandler(Func<TMsg, bool> handler)
        {
            Handler = handler;
        }

        public Func<TMsg, bool> Handler { get; set; }

        public MessageParser Parser { get; set; }
        public int HashCode { get; set; }

        public bool CanDispatch(IMessage message)
        {
            return Handler((TMsg) message);
        }
    }

    /// <summary>
    /// Pairs a parsed message with its handler, so PollMessage does not look the handler up again.
    /// </summary>
    internal class MessageHolder
    {
        public IMessage Message { get; set; }
        public IMessageHandler Handler { get; set; }

        public void Call()
        {
            var handler = Handler;
            // A holder without a handler is skipped quietly.
            if (handler == null)
            {
                return;
            }

            handler.Handle(Message);
        }
    }

    public class NoBoundedMessageException : Exception
    {
        public NoBoundedMessageException(int hashCode) : base($"No BoundedMessage : {hashCode}")
        {

        }
    }
}
