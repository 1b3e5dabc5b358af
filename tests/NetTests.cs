/*
 * Exercises the client networking stack end to end and in pieces: MessageEncoder turns each
 * protobuf message into a frame with a 4-byte big-endian length, then a body that starts with the
 * 4-byte big-endian hash of the message name and continues with the serialized message.
 * FrameDecoder cuts a byte stream back into those bodies. MessageDispatcher maps each body's hash
 * to a bound handler method and queues the message until PollMessage runs. Real TCP runs use a
 * loopback listener, and the test reads and writes raw frames on the accepted socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Dratavex.Network.Protocol;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Net;
using Net.Buffers;
using Net.Channels;
using Net.Dispatcher;
using Net.Utility;
using Xunit;

public class NetTests
{
    /// <summary>
    /// Each [BindMessage] method appends what it gets to Got, so Got records dispatch order across
    /// all three message types. The checker lets a TeamInfo through only while Open is true. The
    /// tests queue TeamInfo first, so with Open false nothing queued behind it is delivered either.
    /// </summary>
    public class Receiver
    {
        public readonly List<IMessage> Got = new List<IMessage>();
        public bool Open;

        [BindMessage]
        public void OnTeamInfo(TeamInfo m) { Got.Add(m); }

        [BindMessage]
        public void OnAuth(AuthResponse m) { Got.Add(m); }

        [BindMessage]
        public void OnClosed(SessionClosed m) { Got.Add(m); }

        [CheckDispatchMethod]
        public bool CanDispatch(TeamInfo m) { return Open; }
    }

    /// <summary>
    /// Declares a dispatch checker for WhoAmI, a message that has no [BindMessage] method in these
    /// classes; registering it is expected to throw.
    /// </summary>
    public class Unbound
    {
        [CheckDispatchMethod]
        public bool CanDispatch(WhoAmI m) { return true; }
    }

    /// <summary>
    /// Last stage after FrameDecoder: it copies the readable bytes of every buffer it is handed, so
    /// Frames holds each decoded body (hash plus payload, no length prefix) in arrival order.
    /// </summary>
    private class Capture : AbstractChannelHandler
    {
        public readonly List<byte[]> Frames = new List<byte[]>();

        public override void ChannelRead(Channel channel, object msg)
        {
            var b = (IByteBuffer) msg;
            Frames.Add(b.GetIoBuffer(b.ReaderIndex, b.ReadableBytes).ToArray());
        }
    }

    /// <summary>
    /// Encodes all messages back to back into one buffer, so the result is several complete frames
    /// joined, as a server would send them.
    /// </summary>
    internal static byte[] Encode(params IMessage[] messages)
    {
        var buffer = new ArrayByteBufferAllocator().Buffer();
        foreach (var m in messages)
        {
            new MessageEncoder().Encode(m, buffer);
        }

        return buffer.GetIoBuffer(buffer.ReaderIndex, buffer.ReadableBytes).ToArray();
    }

    /// <summary>
    /// Copies count bytes from offset into a fresh buffer, standing for one socket read that
    /// delivered exactly that slice.
    /// </summary>
    private static IByteBuffer Wrap(byte[] bytes, int offset, int count)
    {
        var buffer = new ArrayByteBufferAllocator().Buffer(count);
        buffer.WriteBytes(bytes, offset, count);
        return buffer;
    }

    /// <summary>
    /// Polls from the test thread for at most 200 rounds of 10 ms, about two seconds, and stops as
    /// soon as done() holds. It never fails by itself, so the assertions that follow are what catch
    /// a timeout.
    /// </summary>
    private static void PollUntil(MessageDispatcher dispatcher, Func<bool> done)
    {
        for (var i = 0; i < 200 && !done(); i++)
        {
            Thread.Sleep(10);
            dispatcher.PollMessage();
        }
    }

    /// <summary>
    /// Reads one frame from the raw server socket: the length first, then a loop until the whole
    /// body is in, since one Receive may return fewer bytes than asked. The returned array is the
    /// body only, so its first 4 bytes are the name hash.
    /// </summary>
    internal static byte[] ReadFrame(Socket socket)
    {
        var length = new byte[4];
        socket.Receive(length, 4, SocketFlags.None);
        // Big-endian join of the length bytes, e.g. 0, 0, 1, 2 gives 258.
        var frame = new byte[(length[0] << 24) | (length[1] << 16) | (length[2] << 8) | length[3]];
        for (var read = 0; read < frame.Length;)
        {
            read += socket.Receive(frame, read, frame.Length - read, SocketFlags.None);
        }

        return frame;
    }

    [Fact]
    public async Task NetClientSendsFramesAndDispatchesServerFramesInOrderUntilClosed()
    {
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            var dispatcher = new MessageDispatcher();
            var receiver = new Receiver();
            dispatcher.RegisterHandler(receiver);
            var client = NetClient.Create(dispatcher);

            Assert.Equal(ConnectResult.Success, await client.Connect("127.0.0.1", ((IPEndPoint) listener.LocalEndpoint).Port));
            var server = listener.AcceptSocket();
            client.Send(new WhoAmI { Pid = 42 });

            var frame = ReadFrame(server);
            Assert.Equal(StringUtil.GetHashCode("WhoAmI"), (frame[0] << 24) | (frame[1] << 16) | (frame[2] << 8) | frame[3]);
            Assert.Equal(42, WhoAmI.Parser.ParseFrom(frame, 4, frame.Length - 4).Pid);

            // Both frames go out in a single send, so the client's decoder has to split them.
            server.Send(Encode(new TeamInfo { Team = TeamType.White }, new AuthResponse { Pid = 7 }));
            // The wait gives the frames time to reach the queue. With Open false, the TeamInfo at
            // the head is refused and the AuthResponse behind it stays queued too.
            await Task.Delay(300);
            dispatcher.PollMessage();
            Assert.Empty(receiver.Got);

            receiver.Open = true;
            PollUntil(dispatcher, () => receiver.Got.Count == 2);
            Assert.Equal(TeamType.White, ((TeamInfo) receiver.Got[0]).Team);
            Assert.Equal(7, ((AuthResponse) receiver.Got[1]).Pid);

            // Closing the server socket makes the client queue a SessionClosed behind the earlier
            // messages.
            server.Close();
            PollUntil(dispatcher, () => receiver.Got.Count == 3);
            Assert.IsType<SessionClosed>(receiver.Got[2]);
            Assert.False(client.IsConnected);
            await client.Cleanup();
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public async Task LocalDispatcherAndDummyClientWorkWithoutServer()
    {
        // LocalMessageDispatcher takes messages directly, keyed by the hash of their descriptor
        // full name, with no socket or framing. The same checker gate applies.
        var dispatcher = new LocalMessageDispatcher();
        var receiver = new Receiver();
        dispatcher.RegisterHandler(receiver);
        dispatcher.AddMessage(new TeamInfo(), StringUtil.GetHashCode(TeamInfo.Descriptor.FullName));
        dispatcher.AddMessage(new AuthResponse { Pid = 3 }, StringUtil.GetHashCode(AuthResponse.Descriptor.FullName));

        dispatcher.PollMessage();
        Assert.Empty(receiver.Got);
        receiver.Open = true;
        dispatcher.PollMessage();
        Assert.IsType<TeamInfo>(receiver.Got[0]);
        Assert.Equal(3, ((AuthResponse) receiver.Got[1]).Pid);

        // DummyNetClient reports success for a port where nothing listens, and it accepts sends.
        var dummy = new DummyNetClient();
        Assert.Equal(ConnectResult.Success, await dummy.Connect("127.0.0.1", 1));
        Assert.True(dummy.IsConnected);
        dummy.Send(new WhoAmI());
    }

    [Fact]
    public void MessageNameHashesAreUniqueAndMatchJavaStringHashCode()
    {
        // Collects the full names of every generated message type in the protocol namespace,
        // nested types included.
        var names = typeof(WhoAmI).Assembly.GetTypes()
            .Where(t => t.Namespace == "Dratavex.Network.Protocol" && typeof(IMessage).IsAssignableFrom(t))
            .Select(t => ((IMessage) Activator.CreateInstance(t)).Descriptor.FullName)
            .ToList();

        // Nested types appear as Outer.Inner with no package prefix.
        Assert.Contains("ShotResult.PositionInfo", names);
        // The dispatcher keys on the hash alone, so each name must have its own hash: the distinct
        // hashes must number as many as the names.
        Assert.Equal(names.Count, names.Select(StringUtil.GetHashCode).Distinct().Count());
        // Fixed values pin StringUtil.GetHashCode to known results of the Java String.hashCode
        // formula, s[0]*31^(n-1) + … + s[n-1] with 32-bit wraparound.
        Assert.Equal(-1704812257, StringUtil.GetHashCode("WhoAmI"));
        Assert.Equal(2037560109, StringUtil.GetHashCode("ResetSingleArenaResult"));
    }

    [Fact]
    public void EveryProtocolDescriptorLoadsAndEveryMessageRoundTrips()
    {
        var types = typeof(WhoAmI).Assembly.GetTypes().Where(t => t.Namespace == "Dratavex.Network.Protocol").ToList();
        foreach (var holder in types.Where(t => t.Name.EndsWith("Reflection")))
        {
            // Reading each reflection holder's static Descriptor builds the file descriptor from
            // its embedded data and its dependencies.
            Assert.NotNull(holder.GetProperty("Descriptor").GetValue(null));
        }

        foreach (var type in types.Where(t => typeof(IMessage).IsAssignableFrom(t)))
        {
            var message = (IMessage) Activator.CreateInstance(type);
            foreach (var field in message.Descriptor.Fields.InFieldNumberOrder().Where(f => !f.IsRepeated))
            {
                // Each non-repeated field of a listed scalar kind gets a non-default value, so it
                // is actually written. Enums get the int 5. Other kinds, such as nested messages,
                // stay at their defaults.
                var value = field.FieldType == FieldType.Int64 ? 5L : field.FieldType == FieldType.Int32 || field.FieldType == FieldType.Enum ? 5
                    : field.FieldType == FieldType.Float ? 5f : field.FieldType == FieldType.Bool ? true : field.FieldType == FieldType.String ? "5" : (object) null;
                if (value != null)
                {
                    field.Accessor.SetValue(message, value);
                }
            }

            // Equality after serializing and parsing shows every set field survived.
            Assert.Equal(message, message.Descriptor.Parser.ParseFrom(message.ToByteArray()));
        }

        // Field names are checked in their declared camelCase form.
        Assert.Equal(new[] { "pid", "roomId" }, ArenaReady.Descriptor.Fields.InFieldNumberOrder().Select(f => f.Name));
        Assert.Equal("errorCode", DefaultResponse.Descriptor.Fields.InFieldNumberOrder()[0].Name);
        Assert.Equal("roomId", DiscardArenaStartReflection.Descriptor.MessageTypes[0].Fields.InFieldNumberOrder()[0].Name);
    }

    [Fact]
    public void FrameDecoderJoinsSplitFramesAndSplitsJoinedOnes()
    {
        var stream = Encode(new WhoAmI { Pid = 1 }, new WaitForRecovery(), new AuthResponse { Pid = 300, UtcServerTime = 9 });
        var decoder = new FrameDecoder();
        var capture = new Capture();
        decoder.Next = capture;

        // Cuts inside the first length field and the first body, then one chunk with the end of
        // the first frame, all of the bodiless second one and the start of the third.
        var cuts = new[] { 0, 2, 7, 20, stream.Length };
        for (var i = 0; i + 1 < cuts.Length; i++)
        {
            decoder.ChannelRead(null, Wrap(stream, cuts[i], cuts[i + 1] - cuts[i]));
        }

        Assert.Equal(3, capture.Frames.Count);
        // The first body equals its own encoding with the 4-byte length stripped.
        Assert.Equal(Encode(new WhoAmI { Pid = 1 }).Skip(4), capture.Frames[0]);
        // WaitForRecovery's body is just its hash. BitConverter gives host-order bytes, which are
        // reversed to big-endian on a little-endian host.
        Assert.Equal(BitConverter.GetBytes(StringUtil.GetHashCode("WaitForRecovery")).Reverse(), capture.Frames[1]);
        // The third frame starts in the chunk ending at 20 and finishes in the last one, yet comes
        // out whole.
        Assert.Equal(300, AuthResponse.Parser.ParseFrom(capture.Frames[2], 4, capture.Frames[2].Length - 4).Pid);
    }

    [Fact]
    public void DispatcherHoldsHeadBackAndRejectsBadFramesAndBindings()
    {
        var dispatcher = new MessageDispatcher();
        var receiver = new Receiver();
        dispatcher.RegisterHandler(receiver);
        var bytes = Encode(new TeamInfo(), new AuthResponse { Pid = 1 }, new SessionClosed());
        var decoder = new FrameDecoder { Next = dispatcher };
        decoder.ChannelRead(null, Wrap(bytes, 0, bytes.Length));
        // A 3-byte body is too short to hold a name hash. It goes straight to the dispatcher and
        // must not throw, and Got later shows it was never queued.
        dispatcher.ChannelRead(null, Wrap(new byte[] { 1, 2, 3 }, 0, 3));

        dispatcher.PollMessage();
        // Two polls while the head is refused deliver nothing.
        dispatcher.PollMessage();
        Assert.Empty(receiver.Got);
        receiver.Open = true;
        // A single poll with the gate open drains the whole queue in order.
        dispatcher.PollMessage();
        Assert.Equal(new[] { "TeamInfo", "AuthResponse", "SessionClosed" }, receiver.Got.Select(m => m.Descriptor.Name));

        var unknown = Encode(new WhoAmI());
        // Offset 4 strips the length prefix, as the decoder would. A hash with no bound handler
        // throws right in ChannelRead instead of being queued.
        Assert.Throws<NoBoundedMessageException>(() => dispatcher.ChannelRead(null, Wrap(unknown, 4, unknown.Length - 4)));
        // A second Receiver tries to bind the same message types again.
        Assert.Throws<AlreadyMessageBindingException>(() => dispatcher.RegisterHandler(new Receiver()));
        Assert.ThrowsAny<Exception>(() => dispatcher.RegisterDispatchChecker(new Unbound()));
    }

    [Fact]
    public async Task ChannelFailsWithoutEndPointAndClosesOnUnknownMessage()
    {
        var channel = new Channel();
        channel.InitChannel(new MessageEncoder(), AddressFamily.InterNetwork);
        // With no endpoint, ConnectAsync returns Fail rather than throwing.
        Assert.Equal(ConnectResult.Fail, await channel.ConnectAsync(null));

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint) listener.LocalEndpoint).Port;
        try
        {
            var dispatcher = new MessageDispatcher();
            var receiver = new Receiver();
            dispatcher.RegisterHandler(receiver);
            var client = NetClient.Create(dispatcher);
            await client.Connect("127.0.0.1", port);
            var server = listener.AcceptSocket();

            // A null send must not break the channel: the WhoAmI sent next still arrives as the
            // first frame.
            client.Send(null);
            client.Send(new WhoAmI { Pid = 5 });
            Assert.Equal(5, WhoAmI.Parser.ParseFrom(ReadFrame(server).Skip(4).ToArray()).Pid);

            // An unbound message from the server makes the client close and dispatch
            // SessionClosed, instead of throwing to the caller.
            server.Send(Encode(new WhoAmI()));
            PollUntil(dispatcher, () => receiver.Got.Count == 1);
            Assert.IsType<SessionClosed>(receiver.Got[0]);
            Assert.False(client.IsConnected);
        }
        finally
        {
            listener.Stop();
        }

        // Once the listener has stopped, connecting to the same port reports Fail.
        Assert.Equal(ConnectResult.Fail, await NetClient.Create(new MessageDispatcher()).Connect("127.0.0.1", port));
    }
}
