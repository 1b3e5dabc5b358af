/*
 * Connects to a server by host name through a Channel whose registered handlers are a FrameDecoder
 * and the shared MessageDispatcher, and sends protobuf messages through it using a MessageEncoder.
 * Instances come only from Create. Connect must run before IsConnected or Cleanup, because only
 * Connect builds the channel. Each Connect builds a new channel.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Google.Protobuf;
using Net.Channels;
using Net.Dispatcher;
using UnityEngine;

namespace Net
{
    public class NetClient : INetSender
    {
        private readonly MessageEncoder _encoder = new MessageEncoder();

        private readonly Action<Channel> _channelInitializer;

        private readonly MessageDispatcher _dispatcher;

        private Channel _channel;

        private AddressFamily _addressFamily;

        private NetClient(MessageDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Reads _channel, which stays null until Connect has run.
        /// </summary>
        public bool IsConnected => _channel.IsConnected;

        /// <summary>
        /// Only a MessageDispatcher is accepted, because the channel registers it as one of its
        /// handlers.
        /// </summary>
        public static NetClient Create(IDispatcher dispatcher)
        {
            if (!(dispatcher is MessageDispatcher))
            {
                throw new NotSupportedException("only supported messageDispatcher");
            }

            return new NetClient((MessageDispatcher) dispatcher);
        }

        private NetClient Init(AddressFamily addressFamily)
        {
            _addressFamily = addressFamily;

            _channel = new Channel();
            // Handlers are registered in this order: the frame decoder first, then the dispatcher.
            _channel.RegisterChannelHandler(new FrameDecoder());
            _channel.RegisterChannelHandler(_dispatcher);
            _channel.InitChannel(_encoder, _addressFamily);

            return this;
        }

        public Task<ConnectResult> Connect(string host, int port)
        {
            Init(GetAddressFamiliy(host));
            return _channel.ConnectAsync(CreateIpEndPoint(host, port));
        }
        
        public async Task Cleanup()
        {
            await _channel.Close();
        }

        /// <summary>
        /// IPv6 wins if the host has any IPv6 address. For example, a host with both families gives
        /// InterNetworkV6, and an IPv4-only host gives InterNetwork. This lookup is outside any
        /// try, so an unresolvable name makes Connect throw.
        /// </summary>
        private AddressFamily GetAddressFamiliy(string serverName)
        {
            IPHostEntry hostEntry = Dns.GetHostEntry(serverName);
            if (hostEntry.AddressList.Count(addr => addr.AddressFamily == AddressFamily.InterNetworkV6) > 0)
            {
                return AddressFamily.InterNetworkV6;
            }

            return AddressFamily.InterNetwork;
        }

        /// <summary>
        /// The host is resolved again here. Any failure is logged and gives a null endpoint, which
        /// is then passed to ConnectAsync.
        /// </summary>
        private IPEndPoint CreateIpEndPoint(string servername, int portnumber)
        {
            try
            {
                IPHostEntry hostEntry = Dns.GetHostEntry(servername);

                // The first address of the chosen family, as a host may have several. Any failure
                // here yields a null endpoint.
                IPAddress ip = hostEntry.AddressList.First(addr => addr.AddressFamily == _addressFamily);
                return new IPEndPoint(ip, portnumber);
            }
            catch (Exception e)
            {
                Debug.Log($"Connect failed : {servername}, {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Messages sent before Connect, or while disconnected, are dropped without notice. With
        /// isFlush false, the message is written but not flushed.
        /// </summary>
        public void Send(IMessage message, bool isFlush = true)
        {
            if (_channel == null || !_channel.IsConnected)
            {
                return;
            }

            _channel?.WriteAsyncMessage(message);

            if (isFlush)
            {
                _channel?.Flush();
            }
        }
    }
}
