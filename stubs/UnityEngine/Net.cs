// Stand-in for the Unity engine: WWW, WWWForm and UnityEngine.Networking (real transfers on background threads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Fetches http(s)://, file:// or plain local paths off the main thread.
    /// </summary>
    internal sealed class Transfer
    {
        private static readonly HttpClient client = CreateClient();

        internal volatile bool done;
        internal byte[] bytes;
        internal string error;
        internal long responseCode;

        private static HttpClient CreateClient()
        {
            HttpClient c = new HttpClient();
            c.DefaultRequestHeaders.ExpectContinue = false;
            return c;
        }

        /// <summary>
        /// Starts the transfer: a GET, or a POST of form when given.
        /// </summary>
        internal Transfer(string url, WWWForm form, Action<Transfer> finished = null)
        {
            Interlocked.Increment(ref EngineHost.requests);
            Task.Run(() =>
            {
                try
                {
                    Fetch(url, form);
                }
                catch (Exception e)
                {
                    error = (e.InnerException ?? e).Message;
                }
                done = true;
                finished?.Invoke(this);
                Interlocked.Decrement(ref EngineHost.requests);
            });
        }

        private void Fetch(string url, WWWForm form)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                HttpResponseMessage response = form == null
                    ? client.GetAsync(url).Result
                    : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                responseCode = (long)response.StatusCode;
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            if (!File.Exists(path))
            {
                error = "Couldn't open file " + path;
                return;
            }
            bytes = File.ReadAllBytes(path);
            responseCode = 200;
        }

        /// <summary>
        /// The bytes as text (UTF-8 unless a byte-order mark says otherwise).
        /// </summary>
        internal string Text
        {
            get { return bytes == null ? string.Empty : new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd(); }
        }

        internal Texture2D Texture(string url)
        {
            Texture2D texture = new Texture2D(0, 0);
            Load(texture, url);
            return texture;
        }

        /// <summary>
        /// Loads the bytes into texture, naming it after the file in url.
        /// </summary>
        internal void Load(Texture2D texture, string url)
        {
            texture.LoadImage(bytes);
            texture.name = Path.GetFileNameWithoutExtension(url.Split('?')[0]);
        }
    }

    /// <summary>
    /// A download (or form post); coroutines yield it until done.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly Transfer transfer;
        private readonly string url;

        /// <summary>
        /// Starts fetching url.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            transfer = new Transfer(url, null);
        }

        /// <summary>
        /// Starts posting form to url.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            transfer = new Transfer(url, form);
        }

        public override bool keepWaiting
        {
            get { return !transfer.done; }
        }

        public bool isDone
        {
            get { return transfer.done; }
        }

        /// <summary>
        /// Null on success, otherwise what went wrong.
        /// </summary>
        public string error
        {
            get { return transfer.done ? transfer.error : null; }
        }

        public byte[] bytes
        {
            get { return transfer.done ? transfer.bytes ?? new byte[0] : new byte[0]; }
        }

        public string text
        {
            get { return transfer.done ? transfer.Text : string.Empty; }
        }

        /// <summary>
        /// A new texture from the downloaded image.
        /// </summary>
        public Texture2D texture
        {
            get { return transfer.Texture(url); }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            transfer.Load(tex, url);
        }

        /// <summary>
        /// Drops the downloaded bytes.
        /// </summary>
        public void Dispose()
        {
            transfer.bytes = null;
        }
    }

    /// <summary>
    /// Fields to post as application/x-www-form-urlencoded.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>
    /// Holds what a request received.
    /// </summary>
    public class DownloadHandler
    {
        internal Transfer transfer;

        public string text
        {
            get { return transfer != null && transfer.done ? transfer.Text : string.Empty; }
        }
    }

    /// <summary>
    /// Receives a WAV file as an AudioClip.
    /// </summary>
    public class DownloadHandlerAudioClip : DownloadHandler
    {
        internal AudioClip clip;

        /// <summary>
        /// The clip the request received, or null.
        /// </summary>
        public static AudioClip GetContent(UnityWebRequest www)
        {
            return (www.downloadHandler as DownloadHandlerAudioClip)?.clip;
        }
    }

    /// <summary>
    /// The running send of a UnityWebRequest.
    /// </summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    /// <summary>
    /// An HTTP (or local file) request, sent on SendWebRequest.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        private readonly string url;
        private readonly WWWForm form;
        private UnityWebRequestAsyncOperation operation;

        private UnityWebRequest(string url, WWWForm form, DownloadHandler handler)
        {
            this.url = url;
            this.form = form;
            downloadHandler = handler;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, null, new DownloadHandler());
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, formData, new DownloadHandler());
        }

        internal static UnityWebRequest GetAudio(string uri)
        {
            return new UnityWebRequest(uri, null, new DownloadHandlerAudioClip());
        }

        public DownloadHandler downloadHandler { get; }

        /// <summary>
        /// Starts the request; a second call gives the same operation.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation == null)
            {
                operation = new UnityWebRequestAsyncOperation();
                UnityWebRequestAsyncOperation op = operation;
                downloadHandler.transfer = new Transfer(url, form, t =>
                {
                    if (downloadHandler is DownloadHandlerAudioClip audio && t.error == null)
                    {
                        audio.clip = Wav.Read(t.bytes, Path.GetFileNameWithoutExtension(url.Split('?')[0]));
                        t.error = audio.clip == null ? "Unable to decode audio" : null;
                    }
                    op.done = true;
                });
            }
            return operation;
        }

        private Transfer Finished
        {
            get { return operation != null && operation.isDone ? downloadHandler.transfer : null; }
        }

        /// <summary>
        /// Failed without an HTTP answer.
        /// </summary>
        public bool isNetworkError
        {
            get { return Finished != null && Finished.error != null && Finished.responseCode == 0; }
        }

        /// <summary>
        /// Answered with an HTTP error status.
        /// </summary>
        public bool isHttpError
        {
            get { return Finished != null && Finished.responseCode >= 400; }
        }

        public string error
        {
            get { return Finished?.error; }
        }

        public long responseCode
        {
            get { return Finished?.responseCode ?? 0; }
        }

        /// <summary>
        /// Drops the downloaded bytes; a received clip stays with whoever took it.
        /// </summary>
        public void Dispose()
        {
            if (downloadHandler.transfer != null)
            {
                downloadHandler.transfer.bytes = null;
            }
        }
    }

    /// <summary>
    /// Requests that receive media.
    /// </summary>
    public static class UnityWebRequestMultimedia
    {
        /// <summary>
        /// A GET whose DownloadHandlerAudioClip decodes the WAV it receives.
        /// </summary>
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return UnityWebRequest.GetAudio(uri);
        }
    }
}
