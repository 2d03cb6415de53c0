// Stand-in for the game server: a TCP server on 127.0.0.1 speaking the project's own packets
// (EncodeTool framing, NetMsgTool messages). Heartbeat answers Success; Test answers Success
// with the value it got under key 0 and also pushes EventCode.Test with that value; any other
// code answers Failed.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common;
using GARRODEX.Net.Data;
using GARRODEX.Util;

namespace GameServer
{
    /// <summary>
    /// Entry point: `GameServer.exe PORT` serves each client on its own thread.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Listens on 127.0.0.1:PORT and accepts clients until the process ends.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("game server listening on 127.0.0.1:" + port);
            while (true)
            {
                Socket client = listener.AcceptSocket();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(Socket client)
        {
            List<byte> cache = new List<byte>();
            byte[] buffer = new byte[1024];
            try
            {
                int count;
                while ((count = client.Receive(buffer)) > 0)
                {
                    for (int i = 0; i < count; i++)
                        cache.Add(buffer[i]);
                    byte[] packet;
                    while ((packet = EncodeTool.DecodePacket(ref cache)) != null)
                    {
                        NetMsgType type;
                        OperationRequest request = NetMsgTool.DecodeMsg(packet, out type) as OperationRequest;
                        if (type == NetMsgType.OperationRequestType && request != null)
                            Handle(client, request);
                    }
                }
            }
            catch (SocketException)
            {
            }
            client.Close();
        }

        private static void Handle(Socket client, OperationRequest request)
        {
            OperationCode code = (OperationCode)request.OperationCode;
            object value = DictTool.GetValue(request.Parameters, 0);
            Console.WriteLine("request " + code + " value " + (value ?? "null"));
            OperationResponse response = new OperationResponse(request.OperationCode);
            response.ReturnCode = (short)ResponCode.Success;
            if (code == OperationCode.Test)
                response.Parameters = new Dictionary<byte, object> { { 0, value } };
            else if (code != OperationCode.Heartbeat)
                response.ReturnCode = (short)ResponCode.Failed;
            Send(client, NetMsgTool.EncodeMsg(response, NetMsgType.OperationResponseType));
            if (code == OperationCode.Test)
            {
                EventData eventData = new EventData((byte)EventCode.Test, new Dictionary<byte, object> { { 0, value } });
                Send(client, NetMsgTool.EncodeMsg(eventData, NetMsgType.Event));
            }
        }

        private static void Send(Socket client, byte[] message)
        {
            client.Send(EncodeTool.EncodePacket(message));
        }
    }
}
