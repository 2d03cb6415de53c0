using System;
using System.Collections.Generic;

namespace GARRODEX.YuYin
{
    /// <summary>
    /// The socket that the speech requests go through. A scene installs its implementation in
    /// Instance before any request is sent; the implementation raises the callbacks and queues
    /// each received text in message before onMessage runs.
    /// </summary>
    public abstract class WebSocketMgr
    {
        /// <summary>
        /// The shared socket, set by the scene that sends speech requests.
        /// </summary>
        public static WebSocketMgr Instance;

        /// <summary>
        /// Raised when the connection opens.
        /// </summary>
        public Action onOpen;

        /// <summary>
        /// Raised when the connection closes.
        /// </summary>
        public Action onClose;

        /// <summary>
        /// Raised after a received text has been added to message.
        /// </summary>
        public Action onMessage;

        /// <summary>
        /// Raised when the connection fails.
        /// </summary>
        public Action onError;

        /// <summary>
        /// Received texts, oldest first.
        /// </summary>
        public List<string> message = new List<string>();

        /// <summary>
        /// Opens a connection to url.
        /// </summary>
        public abstract void OpenWebSocket(string url);

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Sends a text frame.
        /// </summary>
        public abstract void Send(string message);

        /// <summary>
        /// Sends a binary frame.
        /// </summary>
        public abstract void Send(byte[] byData);

        /// <summary>
        /// Releases the connection.
        /// </summary>
        public abstract void Dispose();
    }
}
