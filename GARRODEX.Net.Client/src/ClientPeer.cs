/*
 * Runs a TCP client connection whose socket callbacks decode incoming packets into queues, and
 * whose Service method hands those items to an IClientPeerListener on the caller's thread. Connect
 * starts an asynchronous connect. On success the connect callback queues Connect and starts a
 * receive loop. Each receive callback appends bytes to dataCache, decodes every complete packet
 * into an event or an operation response, then posts the next receive. Send frames an
 * OperationRequest and writes it synchronously. Nothing reaches the listener until Service is
 * called, so the caller has to poll it.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using GARRODEX.Net.Data;
using GARRODEX.Util;

namespace GARRODEX.Net.Client
{
   public sealed class ClientPeer
    {
        private Socket Socket;
        private string Ip;
        private int Port;
        private IClientPeerListener ClientPeerListener;
        private ConnectionProtocol ConnectionProtocol;
        public bool IsConnected
        {
            // Returns false before Connect has created a socket; otherwise it reports
            // Socket.Connected, which reflects the state as of the last socket operation.
            get {if (Socket == null) return false; else return Socket.Connected; }
        }
        /// <summary>
        /// Each receive reads at most 1024 bytes into this shared buffer, so a larger packet builds
        /// up in dataCache over several callbacks.
        /// </summary>
        byte[] receiveBuffer = new byte[1024];
        private void startReceive()
        {
            // Called after a successful connect and again at the end of each receive callback, so
            // the loop ends with a Disconnect report once the socket is closed.
            if (Socket == null || !Socket.Connected)
            {
                if (ClientPeerListener != null)
                {
                    StatusChangeQueue.Enqueue(StatusCode.Disconnect);
                }
                return;
            }

            Socket.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, receiveCallBack, Socket);
        }
        /// <summary>
        /// Holds bytes received but not yet decoded. The decoder takes it by ref so it can remove
        /// what a complete packet used and leave a partial packet for a later receive.
        /// </summary>
        List<byte> dataCache = new List<byte>();
        /// <summary>
        /// Set while processReceive drains dataCache.
        /// </summary>
        bool isProcessReceive = false;
        private void receiveCallBack(System.IAsyncResult ar)
        {
            try
            {
                int receiveCount = Socket.EndReceive(ar);
                // Zero bytes means the server closed the connection; the closed socket makes
                // startReceive report Disconnect.
                if (receiveCount == 0)
                    Socket.Close();
                // Copies only the bytes this read filled, since receiveBuffer past receiveCount
                // still holds data from earlier reads.
                byte[] receiveData = new byte[receiveCount];
                System.Buffer.BlockCopy(receiveBuffer, 0, receiveData, 0, receiveCount);
                dataCache.AddRange(receiveData);
                if (!isProcessReceive)//需要循环处理接受到的数据
                    processReceive();
                startReceive();
            }
            catch (System.Exception ex)
            {
                // A reset connection or a packet that fails to decode ends the receive loop, so
                // the socket is closed and Disconnect reported.
                ((Socket)ar.AsyncState).Close();
                if (ClientPeerListener != null)
                {
                    StatusChangeQueue.Enqueue(StatusCode.Disconnect);
                }
            }
        }
        /// <summary>
        /// Decodes one packet per call and then calls itself, so every complete packet in dataCache
        /// is handled. It stops and clears isProcessReceive when DecodePacket returns null.
        /// </summary>
        private void processReceive()
        {
            isProcessReceive = true;
            byte[] packet = EncodeTool.DecodePacket(ref dataCache);
            NetMsgType netMsgType;
            if (packet == null)
            {

                isProcessReceive = false;
                return;
            }
            object message = NetMsgTool.DecodeMsg(packet, out netMsgType);
            // A message that decodes to null, or whose type is neither Event nor
            // OperationResponseType, is dropped.
            if (message != null)
            {
               
                if (netMsgType.Equals(NetMsgType.Event))
                {
                    EventDataQueue.Enqueue(message as EventData);
                }
                else if (netMsgType.Equals(NetMsgType.OperationResponseType))
                {
                    ResponseQueue.Enqueue(message as OperationResponse);
                }

            }
            processReceive();

        }

        /// <summary>
        /// These queues are filled from socket callback threads and drained by Service on the
        /// caller's thread, which is why they are concurrent.
        /// </summary>
        private ConcurrentQueue<OperationResponse> ResponseQueue = new ConcurrentQueue<OperationResponse>();
        private ConcurrentQueue<EventData> EventDataQueue = new ConcurrentQueue<EventData>();
        private ConcurrentQueue<StatusCode> StatusChangeQueue = new ConcurrentQueue<StatusCode>();

        /// <summary>
        /// A null listener is allowed: status changes are then never queued, and Service dequeues
        /// responses and events without delivering them.
        /// </summary>
        public ClientPeer(IClientPeerListener listener, ConnectionProtocol protocolType)
        {
            this.ClientPeerListener = listener;
            this.ConnectionProtocol = protocolType;
        }

        public void Connect(string ip, int port)
        {
            try
            {
                // Only Tcp creates a socket here.
                if(this.ConnectionProtocol.Equals(ConnectionProtocol.Tcp))
                    Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                Ip = ip; Port = port;
                Socket.BeginConnect(Ip, Port, connect, null);
            }
            catch (System.Exception)
            {
                Socket?.Close();
                if (ClientPeerListener != null)
                {
                    StatusChangeQueue.Enqueue(StatusCode.Disconnect);
                }
            }
        }
        /// <summary>
        /// Runs when the asynchronous connect completes and judges success by Socket.Connected;
        /// only a connected socket starts the receive loop.
        /// </summary>
        private void connect(System.IAsyncResult asyncResult)
        {
            if (Socket.Connected)
            {
                if (ClientPeerListener != null)
                {
                    StatusChangeQueue.Enqueue(StatusCode.Connect);
                }
                startReceive();
            }
            else
            {
                Socket.Close();
                if (ClientPeerListener != null)
                {
                    StatusChangeQueue.Enqueue(StatusCode.Disconnect);
                }
            }
            
        }

        public void Disconnect()
        {
            
                // Whether the shutdown succeeds or throws, the socket ends up closed and one
                // Disconnect is queued.
                try
                {
                    Socket.Disconnect(true);
                    Socket.Close();
                    if (ClientPeerListener != null)
                    {
                        StatusChangeQueue.Enqueue(StatusCode.Disconnect);
                    }
                }
                catch (System.Exception ex)
                {
                    Socket?.Close();
                    if (ClientPeerListener != null)
                    {
                        StatusChangeQueue.Enqueue(StatusCode.Disconnect);
                    }
                }
                

        }

      /// <summary>
      /// Counts responses still waiting for Service to deliver them.
      /// </summary>
      public int ResponseQueueNum { get { return ResponseQueue.Count; } }

      public int EventDataQueueNum { get { return EventDataQueue.Count; } }

        /// <summary>
        /// Delivers all queued responses, then all queued events, but only one status change per
        /// call, so three pending status changes take three calls to reach the listener.
        /// </summary>
        public void Service()
        {
            while (ResponseQueue.TryDequeue(out var response))
            {
                if (ClientPeerListener != null)
                {
                    ClientPeerListener.OnOperationResponse(response);
                }
            }
            while (EventDataQueue.TryDequeue(out var ev))
            {
                if (ClientPeerListener != null)
                {
                    ClientPeerListener.OnEvent(ev);
                }
            }
            if (StatusChangeQueue.TryDequeue(out var status))
            {
                if (ClientPeerListener != null)
                {
                    ClientPeerListener.OnStatusChanged(status);
                }
            }
        }

        public void Send(OperationRequest operationRequest)
        {
            // The request is encoded as a message and then framed by EncodePacket; errors from
            // either step are outside the try and reach the caller.
            byte[] send = NetMsgTool.EncodeMsg(operationRequest, NetMsgType.OperationRequestType);
            byte[] data= EncodeTool.EncodePacket(send);
            try
            {
                // Sends synchronously on the caller's thread. A failure queues NotConnect rather
                // than Disconnect and leaves the socket open.
                Socket.Send(data);
            }
            catch(System.Exception ex)
            {
                if (ClientPeerListener != null)
                {
                    StatusChangeQueue.Enqueue(StatusCode.NotConnect);
                }
            }


        }

       
    }
}
