// Stand-in for UnityWebSocket (namespace UnityWebSocket): a client over System.Net.WebSockets.ClientWebSocket whose events the engine's frame loop raises.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace UnityWebSocket
{
    /// <summary>
    /// State of a WebSocket.
    /// </summary>
    public enum WebSocketState
    {
        Connecting,
        Open,
        Closing,
        Closed,
    }

    /// <summary>
    /// Data of the open event.
    /// </summary>
    public class OpenEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Data of the close event: the close code.
    /// </summary>
    public class CloseEventArgs : EventArgs
    {
        internal CloseEventArgs(ushort code)
        {
            Code = code;
        }

        public ushort Code { get; }
    }

    /// <summary>
    /// A received message: text (Data) or binary (RawData).
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        internal MessageEventArgs(byte[] rawData, bool isText)
        {
            RawData = rawData;
            IsText = isText;
        }

        public byte[] RawData { get; }

        public bool IsText { get; }

        public bool IsBinary
        {
            get { return !IsText; }
        }

        /// <summary>
        /// The text of a text message, else null.
        /// </summary>
        public string Data
        {
            get { return IsText ? Encoding.UTF8.GetString(RawData) : null; }
        }
    }

    /// <summary>
    /// Data of the error event.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    /// <summary>
    /// A WebSocket client: transfers run on background tasks (sends in order), and the events are
    /// raised from the frame loop.
    /// </summary>
    public class WebSocket
    {
        private readonly ClientWebSocket socket = new ClientWebSocket();
        private readonly object gate = new object();
        private Task chain = Task.FromResult(0);
        private volatile int state = (int)WebSocketState.Closed;
        private bool connected;
        private bool finished;
        private volatile bool aborted;

        private readonly string address;

        public WebSocket(string address)
        {
            this.address = address;
        }

        public WebSocketState readyState
        {
            get { return (WebSocketState)state; }
        }

        public event EventHandler<OpenEventArgs> onOpen;

        public event EventHandler<CloseEventArgs> onClose;

        public event EventHandler<MessageEventArgs> onMessage;

        public event EventHandler<ErrorEventArgs> onError;

        /// <summary>
        /// Connects (once); onOpen or onError follows.
        /// </summary>
        public void Connect()
        {
            lock (gate)
            {
                if (connected)
                {
                    return;
                }
                connected = true;
                state = (int)WebSocketState.Connecting;
                lock (EngineHost.sockets)
                {
                    EngineHost.sockets.Add(this);
                }
                chain = Open();
            }
        }

        private async Task Open()
        {
            try
            {
                await socket.ConnectAsync(new Uri(address), CancellationToken.None).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Fail(e);
                return;
            }
            state = (int)WebSocketState.Open;
            Raise(() => onOpen?.Invoke(this, new OpenEventArgs()));
            Task receiving = Task.Run(Receive);
        }

        public void Send(string text)
        {
            Then(() => Transmit(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text));
        }

        public void Send(byte[] data)
        {
            Then(() => Transmit(data, WebSocketMessageType.Binary));
        }

        /// <summary>
        /// Closes after the sends so far; onClose follows.
        /// </summary>
        public void Close()
        {
            if (readyState == WebSocketState.Connecting || readyState == WebSocketState.Open)
            {
                state = (int)WebSocketState.Closing;
            }
            Then(async () =>
            {
                if (socket.State == System.Net.WebSockets.WebSocketState.Open)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ConfigureAwait(false);
                }
            });
        }

        /// <summary>
        /// Drops the connection without events (the engine's reset).
        /// </summary>
        internal void Abort()
        {
            aborted = true;
            state = (int)WebSocketState.Closed;
            socket.Abort();
        }

        private void Then(Func<Task> step)
        {
            lock (gate)
            {
                chain = chain.ContinueWith(async t =>
                {
                    try
                    {
                        await step().ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        Fail(e);
                    }
                }).Unwrap();
            }
        }

        private async Task Transmit(byte[] data, WebSocketMessageType type)
        {
            if (socket.State == System.Net.WebSockets.WebSocketState.Open)
            {
                await socket.SendAsync(new ArraySegment<byte>(data), type, true, CancellationToken.None).ConfigureAwait(false);
            }
        }

        private async Task Receive()
        {
            byte[] buffer = new byte[8192];
            MemoryStream message = new MemoryStream();
            try
            {
                while (true)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        Finish((ushort)(result.CloseStatus ?? WebSocketCloseStatus.Empty), null);
                        // Answering the peer's close is not waited for: Mono's CloseOutputAsync
                        // returns only when the peer drops the connection.
                        if (socket.State == System.Net.WebSockets.WebSocketState.CloseReceived)
                        {
                            Task answer = socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ContinueWith(t => t.Exception);
                        }
                        return;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        byte[] data = message.ToArray();
                        bool text = result.MessageType == WebSocketMessageType.Text;
                        message.SetLength(0);
                        Raise(() => onMessage?.Invoke(this, new MessageEventArgs(data, text)));
                    }
                }
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        private void Fail(Exception e)
        {
            Finish(1006, (e.InnerException ?? e).Message);
        }

        /// <summary>
        /// Ends the connection once: onError (when error is given), then onClose.
        /// </summary>
        private void Finish(ushort code, string error)
        {
            lock (gate)
            {
                if (finished)
                {
                    return;
                }
                finished = true;
            }
            state = (int)WebSocketState.Closed;
            lock (EngineHost.sockets)
            {
                EngineHost.sockets.Remove(this);
            }
            if (error != null)
            {
                Raise(() => onError?.Invoke(this, new ErrorEventArgs(error)));
            }
            Raise(() => onClose?.Invoke(this, new CloseEventArgs(code)));
        }

        private void Raise(Action raise)
        {
            if (!aborted)
            {
                EngineHost.events.Enqueue(raise);
            }
        }
    }
}
