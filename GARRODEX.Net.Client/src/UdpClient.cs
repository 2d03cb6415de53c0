/*
 * Receives UDP datagrams on one local port on a background thread and passes each to
 * ReceiveCallback, which runs on that thread. The constructor binds a socket on every local
 * address and starts the thread, which blocks in ReceiveFrom, copies each datagram out of a shared
 * 24 KiB buffer and fills msgData with it. Close stops the thread and disposes the socket.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
namespace GARRODEX.Net.Client
{
    public struct UDPReceiveData
    {
        public string ip;
        public int port;
        public byte[] bydata;
    }
  public class UdpClient
    {
        private Socket socket;

        private Thread receiveThread;
        private EndPoint receiveEndPoint;
        public Action<UDPReceiveData> ReceiveCallback;

        private byte[] buffers = new byte[1024 * 24];

        public UdpClient(int receivePort)
        {
            Close();
            // A port outside 1 to 65535 leaves socket and thread null, so nothing is ever
            // received.
            if (receivePort > 0 && receivePort < 65536)
            {
                receiveEndPoint = new IPEndPoint(IPAddress.Any, receivePort);
                this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                socket.Bind(receiveEndPoint);
            }
            if (receivePort > 0 && receivePort < 65536)
            {
                receiveThread = new Thread(ReceiveMessageProcess);
                this.receiveThread.Start();

            }

            // port keeps this local receive port, not the sender's; only ip and bydata change per
            // datagram.
            msgData.port = receivePort;

        }
        private int recvNum = 0;

        private UDPReceiveData msgData = new UDPReceiveData();

        private void ReceiveMessageProcess()
        {

            while (socket != null && Thread.CurrentThread.ThreadState.Equals(ThreadState.Running))
            {
                // A closed socket or a network error ends the receive thread instead of the process.
                try
                {
                    // ReceiveFrom replaces receiveEndPoint with the sender's endpoint, which the
                    // ip below is read from.
                    recvNum = socket.ReceiveFrom(buffers, ref receiveEndPoint);
                }
                catch (Exception)
                {
                    return;
                }
                if (recvNum != 0 && socket != null)
                {
                    msgData.ip = ((IPEndPoint)receiveEndPoint).Address.ToString();
                    msgData.bydata = new byte[recvNum];
                    Buffer.BlockCopy(buffers, 0, msgData.bydata, 0, recvNum);
                    // msgData is a struct, so the handler gets a copy, and bydata is a fresh array
                    // each time.
                    ReceiveCallback?.Invoke(msgData);
                }

            }
        }

        public void Close()
        {


            if (receiveThread != null) receiveThread.Abort(); receiveThread = null;
            if (socket != null) socket.Dispose();

        }
    }
}
