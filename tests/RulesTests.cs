/*
 * Unit tests for three parts of the library, each in its own class. The event registry tests bind
 * recording handlers and check call order, double binds, unbinding and null codes. The encoding
 * tests feed split and joined packets to the frame decoder and round-trip each message kind. The
 * network tests run a peer and a UDP receiver against real loopback sockets, with a server thread
 * on the far side.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GARRODEX.EventMechanism;
using GARRODEX.Net.Client;
using GARRODEX.Net.Data;
using GARRODEX.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The event registry: binding order, double binds, unbinding and null codes.
    /// </summary>
    public class EventMechanismTests
    {
        /// <summary>
        /// Records each call as "Name:firstArgument" into a list that several handlers share, so
        /// the list shows the order in which the registry ran them.
        /// </summary>
        private class Handler : IEventBase, IMsgBind
        {
            public string Name;
            public List<string> Calls;

            public void Execute(object eventCode, params object[] message)
            {
                // Reads message[0], so every Execute in these tests passes at least one message
                // argument.
                Calls.Add(Name + ":" + message[0]);
            }
        }

        [Fact]
        public void HandlersRunInBindOrder()
        {
            // "b" is bound before "a", so the expected order follows binding, not name order.
            EventManager manager = new EventManager();
            List<string> calls = new List<string>();
            manager.Add("code", new Handler { Name = "b", Calls = calls });
            manager.Add("code", new Handler { Name = "a", Calls = calls });
            manager.Execute("code", 1);
            Assert.Equal(new[] { "b:1", "a:1" }, calls);
        }

        [Fact]
        public void DoubleBindRunsOnce()
        {
            EventManager manager = new EventManager();
            List<string> calls = new List<string>();
            Handler handler = new Handler { Name = "h", Calls = calls };
            // The same instance is bound twice under one code, and the test expects a single call.
            manager.Add(7, handler);
            manager.Add(7, handler);
            manager.Execute(7, "x");
            Assert.Equal(new[] { "h:x" }, calls);
        }

        [Fact]
        public void UnbindThenPublishWarnsWithoutCall()
        {
            EventManager manager = new EventManager();
            List<string> calls = new List<string>();
            Handler handler = new Handler { Name = "h", Calls = calls };
            manager.Add("gone", handler);
            manager.Remove("gone", handler);
            // Console output is captured around Execute, and the finally block restores the real
            // writer even if Execute throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                manager.Execute("gone", 1);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Empty(calls);
            // The registry is expected to print its not-registered warning for a code whose only
            // handler was removed.
            Assert.Contains("没有注册", output.ToString());
        }

        [Fact]
        public void HandlerUnbindingItselfSkipsNoOther()
        {
            EventManager manager = new EventManager();
            List<string> calls = new List<string>();
            Handler first = new Handler { Name = "first", Calls = calls };
            // The Unbinder is bound ahead of "first", so it removes itself mid-dispatch. The test
            // requires that this removal does not make the registry skip the next handler.
            manager.Add("code", new Unbinder { Manager = manager, Calls = calls });
            manager.Add("code", first);
            manager.Execute("code", 1);
            Assert.Equal(new[] { "unbound", "first:1" }, calls);
        }

        /// <summary>
        /// Removes itself from the manager inside its own Execute, then records "unbound".
        /// </summary>
        private class Unbinder : IEventBase
        {
            public EventManager Manager;
            public List<string> Calls;

            public void Execute(object eventCode, params object[] message)
            {
                Manager.Remove(eventCode, this);
                Calls.Add("unbound");
            }
        }

        [Fact]
        public void NullCodeIsIgnoredByExecute()
        {
            EventManager manager = new EventManager();
            Assert.Null(Record.Exception(() => manager.Execute(null, 1)));
        }

        [Fact]
        public void BindWithNullCodeDoesNotThrow()
        {
            new EventManager();
            Handler handler = new Handler { Name = "h", Calls = new List<string>() };
            // Bind is called with a null code, and the test only requires that no exception
            // escapes.
            Assert.Null(Record.Exception(() => handler.Bind(null, handler)));
        }
    }

    /// <summary>
    /// Packet framing and message encoding.
    /// </summary>
    public class EncodingTests
    {
        [Fact]
        public void SplitPacketWaitsForItsLastByte()
        {
            // Frames a three-byte payload. Dropping the final byte below leaves an incomplete
            // frame in the cache.
            byte[] packet = EncodeTool.EncodePacket(new byte[] { 1, 2, 3 });
            List<byte> cache = new List<byte>(packet);
            cache.RemoveAt(cache.Count - 1);
            // DecodePacket must return null for an incomplete frame and leave the cache alone, so
            // the count stays at packet.Length - 1.
            Assert.Null(EncodeTool.DecodePacket(ref cache));
            Assert.Equal(packet.Length - 1, cache.Count);
            cache.Add(packet[packet.Length - 1]);
            // Once the last byte arrives, the payload comes out and its bytes are removed from the
            // cache.
            Assert.Equal(new byte[] { 1, 2, 3 }, EncodeTool.DecodePacket(ref cache));
            Assert.Empty(cache);
        }

        [Fact]
        public void DoubledPacketComesOutInTurn()
        {
            // Two frames sit back to back in one cache. Each decode call must take exactly one, in
            // order, and then yield null when nothing is left.
            List<byte> cache = new List<byte>(EncodeTool.EncodePacket(new byte[] { 1 }));
            cache.AddRange(EncodeTool.EncodePacket(new byte[] { 2, 2 }));
            Assert.Equal(new byte[] { 1 }, EncodeTool.DecodePacket(ref cache));
            Assert.Equal(new byte[] { 2, 2 }, EncodeTool.DecodePacket(ref cache));
            Assert.Null(EncodeTool.DecodePacket(ref cache));
        }

        [Fact]
        public void NetMsgToolRoundTripsEachKind()
        {
            Dictionary<byte, object> parameters = new Dictionary<byte, object> { { 0, "v" } };
            NetMsgType type;
            // Each kind is encoded and decoded with its type tag, and the out parameter must
            // report the same type back.
            OperationRequest request = (OperationRequest)NetMsgTool.DecodeMsg(NetMsgTool.EncodeMsg(new OperationRequest(3, parameters), NetMsgType.OperationRequestType), out type);
            Assert.Equal(NetMsgType.OperationRequestType, type);
            Assert.Equal(3, request.OperationCode);
            Assert.Equal("v", request.Parameters[0]);
            OperationResponse response = (OperationResponse)NetMsgTool.DecodeMsg(NetMsgTool.EncodeMsg(new OperationResponse(4, parameters) { ReturnCode = 1 }, NetMsgType.OperationResponseType), out type);
            Assert.Equal(NetMsgType.OperationResponseType, type);
            Assert.Equal(1, response.ReturnCode);
            Assert.Equal("v", response.Parameters[0]);
            EventData eventData = (EventData)NetMsgTool.DecodeMsg(NetMsgTool.EncodeMsg(new EventData(5, parameters), NetMsgType.Event), out type);
            Assert.Equal(NetMsgType.Event, type);
            Assert.Equal(5, eventData.EventCode);
            Assert.Equal("v", eventData.Parameters[0]);
        }
    }

    /// <summary>
    /// The TCP peer and the UDP receiver against loopback sockets.
    /// </summary>
    public class NetClientTests
    {
        /// <summary>
        /// Stores every callback in arrival order, so tests can assert on the exact sequence of
        /// status codes and messages.
        /// </summary>
        private class Listener : IClientPeerListener
        {
            public List<object> Seen = new List<object>();

            public void OnOperationResponse(OperationResponse operationResponse)
            {
                Seen.Add(operationResponse);
            }

            public void OnEvent(EventData eventData)
            {
                Seen.Add(eventData);
            }

            public void OnStatusChanged(StatusCode statusCode)
            {
                Seen.Add(statusCode);
            }
        }

        /// <summary>
        /// Calls Service every 20 ms until the condition holds, because the tests only see
        /// callbacks after Service has run. The 10 s cap ends the loop on failure, and the next
        /// assert then reports what was seen.
        /// </summary>
        private static void Pump(ClientPeer peer, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                peer.Service();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void ClientPeerConnectsGetsReplyAndSeesServerClose()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Thread serverThread = new Thread(() =>
            {
                // Reads one request packet, echoes its parameters in a response, then closes.
                using (Socket client = server.AcceptSocket())
                {
                    List<byte> cache = new List<byte>();
                    byte[] buffer = new byte[1024];
                    byte[] packet = null;
                    // TCP may deliver the request in pieces, so reads pile up in the cache until a
                    // whole frame decodes.
                    while (packet == null)
                    {
                        int count = client.Receive(buffer);
                        cache.AddRange(new ArraySegment<byte>(buffer, 0, count));
                        packet = EncodeTool.DecodePacket(ref cache);
                    }
                    NetMsgType type;
                    OperationRequest request = (OperationRequest)NetMsgTool.DecodeMsg(packet, out type);
                    // Echoes the request's operation code and parameters back in a framed
                    // response. Leaving the using block then closes the connection.
                    client.Send(EncodeTool.EncodePacket(NetMsgTool.EncodeMsg(new OperationResponse(request.OperationCode, request.Parameters), NetMsgType.OperationResponseType)));
                }
                server.Stop();
            });
            serverThread.Start();
            Listener listener = new Listener();
            ClientPeer peer = new ClientPeer(listener, ConnectionProtocol.Tcp);
            peer.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
            Pump(peer, () => listener.Seen.Contains(StatusCode.Connect));
            // After connecting, the only callback so far must be the Connect status.
            Assert.Equal(new object[] { StatusCode.Connect }, listener.Seen);

            peer.Send(new OperationRequest(9, new Dictionary<byte, object> { { 0, "ping" } }));
            Pump(peer, () => listener.Seen.Count > 1);
            // Seen[0] holds Connect, so the echoed response is expected at index 1.
            OperationResponse response = Assert.IsType<OperationResponse>(listener.Seen[1]);
            Assert.Equal(9, response.OperationCode);
            Assert.Equal("ping", DictTool.GetValue(response.Parameters, 0));

            // The server has closed; the peer notices without sending anything.
            serverThread.Join();
            Pump(peer, () => listener.Seen.Contains(StatusCode.Disconnect));
            Assert.Contains(StatusCode.Disconnect, listener.Seen);
            Assert.False(peer.IsConnected);
        }

        [Fact]
        public void ClientPeerReportsDisconnectForPacketThatFailsToDecode()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Socket client = null;
            Thread serverThread = new Thread(() =>
            {
                client = server.AcceptSocket();
                // The payload is a valid frame holding four raw bytes, which the peer is expected
                // to fail to decode as a message.
                client.Send(EncodeTool.EncodePacket(new byte[] { 0, 1, 2, 3 }));
            });
            serverThread.Start();
            Listener listener = new Listener();
            ClientPeer peer = new ClientPeer(listener, ConnectionProtocol.Tcp);
            peer.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
            Pump(peer, () => listener.Seen.Contains(StatusCode.Disconnect));
            serverThread.Join();
            // client is set on the server thread, and the Join above ensures it is assigned before
            // it is closed here.
            client.Close();
            server.Stop();
            // The peer must report Connect and then Disconnect, with no message callback between
            // them.
            Assert.Equal(new object[] { StatusCode.Connect, StatusCode.Disconnect }, listener.Seen);
            Assert.False(peer.IsConnected);
        }

        [Fact]
        public void UdpClientReceivesDatagramThenCloses()
        {
            // Binds a throwaway UDP socket to port 0 to learn a free port, then closes it so
            // UdpClient can bind that port.
            Socket probe = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            probe.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            int port = ((IPEndPoint)probe.LocalEndPoint).Port;
            probe.Close();
            GARRODEX.Net.Client.UdpClient udp = new GARRODEX.Net.Client.UdpClient(port);
            UDPReceiveData received = new UDPReceiveData();
            ManualResetEvent arrived = new ManualResetEvent(false);
            // The ManualResetEvent hands the received data to the test thread, which waits on it
            // below.
            udp.ReceiveCallback = data =>
            {
                received = data;
                arrived.Set();
            };
            using (Socket sender = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                sender.SendTo(new byte[] { 4, 5, 6 }, new IPEndPoint(IPAddress.Loopback, port));
            }
            // Waits up to 5 s for the datagram and fails if the callback never ran.
            Assert.True(arrived.WaitOne(5000));
            Assert.Equal(new byte[] { 4, 5, 6 }, received.bydata);
            Assert.Equal("127.0.0.1", received.ip);
            udp.Close();
            // Binding the same port again succeeds only if Close released it. Otherwise Bind
            // throws and the test fails.
            using (Socket again = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                again.Bind(new IPEndPoint(IPAddress.Any, port));
            }
        }
    }
}
