using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Net.Buffers;
using UnityEngine;

namespace Net.Channels
{
    /// <summary>
    /// One TCP connection and its handler chain. A thread of its own reads the socket and drives
    /// ChannelActive, ChannelRead with each received chunk and ChannelReadComplete, then
    /// ChannelInactive once the connection is closed or fails. Writes wait in a buffer until Flush.
    /// </summary>
    public class Channel
    {
        private readonly IByteBufferAllocator _allocator = new ArrayByteBufferAllocator();

        private readonly IByteBuffer _outbound;

        private readonly TaskCompletionSource<bool> _inactive = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        private IChannelHandler _head;

        private IChannelHandler _tail;

        private MessageEncoder _encoder;

        private Socket _socket;

        private Thread _readThread;

        private volatile bool _isConnected;

        public Channel()
        {
            _outbound = _allocator.Buffer();
        }

        public bool IsConnected => _isConnected;

        /// <summary>
        /// Appends the handler to the chain, so the first one registered gets the socket's bytes.
        /// </summary>
        public void RegisterChannelHandler(IChannelHandler handler)
        {
            if (_tail == null)
            {
                _head = handler;
            }
            else
            {
                _tail.Next = handler;
                _tail.IsTail = false;
                handler.Prev = _tail;
            }

            handler.IsTail = true;
            _tail = handler;
        }

        public void InitChannel(MessageEncoder encoder, AddressFamily addressFamily)
        {
            _encoder = encoder;
            _socket = new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
        }

        /// <summary>
        /// A null end point, a host that gave no single address, fails without trying.
        /// </summary>
        public async Task<ConnectResult> ConnectAsync(IPEndPoint endPoint)
        {
            if (endPoint == null)
            {
                return ConnectResult.Fail;
            }

            try
            {
                await _socket.ConnectAsync(endPoint);
            }
            catch (SocketException e)
            {
                Debug.Log($"Connect failed : {endPoint}, {e.SocketErrorCode}");
                return ConnectResult.Fail;
            }

            _isConnected = true;
            _readThread = new Thread(ReadLoop) { IsBackground = true };
            _readThread.Start();
            return ConnectResult.Success;
        }

        /// <summary>
        /// Shuts the connection down, so the read thread ends and raises ChannelInactive. The task
        /// completes once that has run, or at once if the channel never connected.
        /// </summary>
        public Task Close()
        {
            _isConnected = false;
            if (_readThread == null)
            {
                _socket.Close();
                return Task.CompletedTask;
            }

            try
            {
                _socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                // The other end closed first; the read thread is ending on its own.
            }

            return _inactive.Task;
        }

        /// <summary>
        /// A null message writes nothing.
        /// </summary>
        public void WriteAsyncMessage(IMessage message)
        {
            if (message == null)
            {
                return;
            }

            _encoder.Encode(message, _outbound);
        }

        /// <summary>
        /// A failed send closes the socket, and the read thread then raises ChannelInactive.
        /// </summary>
        public void Flush()
        {
            var pending = _outbound.GetIoBuffer(_outbound.ReaderIndex, _outbound.ReadableBytes);
            try
            {
                _socket.Send(pending.Array, pending.Offset, pending.Count, SocketFlags.None);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Debug.Log($"Send failed : {e.Message}");
                _socket.Close();
            }

            _outbound.SkipBytes(pending.Count);
            _outbound.DiscardReadBytes();
        }

        /// <summary>
        /// An exception from a handler ends the loop like a socket error: the connection is closed.
        /// </summary>
        private void ReadLoop()
        {
            var received = new byte[8192];
            try
            {
                _head.ChannelActive(this);

                int count;
                while ((count = _socket.Receive(received)) > 0)
                {
                    var buffer = _allocator.Buffer(count);
                    buffer.WriteBytes(received, 0, count);
                    _head.ChannelRead(this, buffer);
                    _head.ChannelReadComplete(this);
                }
            }
            catch (Exception e)
            {
                // Close() also ends Receive with an exception; only other failures are errors.
                if (_isConnected)
                {
                    Debug.LogError($"Channel error : {e}");
                }
            }

            _isConnected = false;
            _socket.Close();
            try
            {
                _head.ChannelInactive(this);
            }
            catch (Exception e)
            {
                Debug.LogError($"Channel error : {e}");
            }

            _inactive.SetResult(true);
        }
    }
}
