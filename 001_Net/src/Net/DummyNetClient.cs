/*
 * An INetSender with no network behind it. It always reports connected, every Connect completes at
 * once with Success, Cleanup finishes immediately, and Send discards the message.
 */
using System;
using System.Threading.Tasks;
using Google.Protobuf;
using Net.Channels;
using UnityEngine;

namespace Net
{
    public class DummyNetClient : INetSender
    {
        public bool IsConnected => true;

        public Task<ConnectResult> Connect(string host, int port)
        {
            return Task.FromResult(ConnectResult.Success);
        }
        
        public async Task Cleanup()
        {
            await Task.Delay(0);
        }

        public void Send(IMessage message, bool isFlush = true)
        {
        }
    }
}
