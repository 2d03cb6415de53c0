using System;
using System.IO;
using System.Xml.Serialization;
using LitJson;
using UnityEngine;

namespace GARRODEX.YuYin
{
    /// <summary>
    /// What the speech service is asked to do with a clip.
    /// </summary>
    public enum XunFeiOperationType
    {
        /// <summary>Dictation: the answer is the recognised text.</summary>
        AudioToText,
        /// <summary>Scoring of a read text: the answer is an Xml_result.</summary>
        AudioToJudgeAlgorithm,
        /// <summary>Scoring for the second course: the answer is an Xml_result.</summary>
        Youle,
    }

    /// <summary>
    /// One request to the speech service.
    /// </summary>
    public class XunFeiOperationItem
    {
        /// <summary>The recording to send.</summary>
        public AudioClip AudioClip;
        /// <summary>Gets the Xml_result (scoring), the text (dictation), or null on failure.</summary>
        public Action<object> EndCallBack;
        /// <summary>What to do with the clip.</summary>
        public XunFeiOperationType XunFeiOperationType;
        /// <summary>The reference text to score against.</summary>
        public string Text;
    }

    /// <summary>
    /// Sends recordings to the speech service at the URL in StreamingAssets/XunFeiURL.txt, through
    /// WebSocketMgr.Instance. Wire format, one request per connection: a text frame
    /// {"type":"&lt;XunFeiOperationType&gt;","text":"&lt;Text&gt;"}; the clip as 16 kHz 16-bit mono
    /// little-endian PCM in binary frames of 1280 bytes (40 ms); a text frame "end". The service
    /// answers one text frame: the xml_result document for the scoring types, the recognised
    /// text for AudioToText.
    /// </summary>
    public class XunFeiOperationTool
    {
        private const int Rate = 16000;
        private const int FrameBytes = 1280;

        private static XunFeiOperationTool instance;
        private XunFeiOperationItem current;

        /// <summary>
        /// The shared tool, created on first use.
        /// </summary>
        public static XunFeiOperationTool Instance => instance ?? (instance = new XunFeiOperationTool());

        /// <summary>
        /// The running request's progress, or for dictation the recognised text once it arrives.
        /// </summary>
        public string Process { get; private set; }

        /// <summary>
        /// Connects to the speech service and sends item once the connection opens.
        /// </summary>
        public void Send(XunFeiOperationItem item)
        {
            string url = null;
            foreach (string line in File.ReadAllLines(Application.streamingAssetsPath + "/XunFeiURL.txt"))
            {
                url = line;
            }
            WebSocketMgr socket = WebSocketMgr.Instance;
            current = item;
            Process = "连接中";
            socket.message.Clear();
            socket.onOpen = () => SendItem(socket, item);
            socket.onMessage = () => Answer(socket, item);
            socket.onClose = () => Finish(item, null, "连接已关闭");
            socket.onError = () => Finish(item, null, "连接出错");
            socket.OpenWebSocket(url);
        }

        private void SendItem(WebSocketMgr socket, XunFeiOperationItem item)
        {
            Process = "发送中";
            JsonData header = new JsonData();
            header["type"] = item.XunFeiOperationType.ToString();
            header["text"] = item.Text ?? string.Empty;
            socket.Send(header.ToJson());
            byte[] pcm = ToPcm(item.AudioClip);
            for (int offset = 0; offset < pcm.Length; offset += FrameBytes)
            {
                byte[] frame = new byte[Math.Min(FrameBytes, pcm.Length - offset)];
                Buffer.BlockCopy(pcm, offset, frame, 0, frame.Length);
                socket.Send(frame);
            }
            socket.Send("end");
            Process = "等待结果";
        }

        private void Answer(WebSocketMgr socket, XunFeiOperationItem item)
        {
            if (current != item)
            {
                return;
            }
            string text = socket.message[socket.message.Count - 1];
            if (item.XunFeiOperationType == XunFeiOperationType.AudioToText)
            {
                Finish(item, text, text);
            }
            else
            {
                Xml_result result = null;
                try
                {
                    result = (Xml_result)new XmlSerializer(typeof(Xml_result)).Deserialize(new StringReader(text));
                }
                catch (InvalidOperationException)
                {
                }
                Finish(item, result, result != null ? "评测完成" : "结果无法解析");
            }
            socket.Close();
        }

        private void Finish(XunFeiOperationItem item, object result, string process)
        {
            if (current != item)
            {
                return;
            }
            current = null;
            Process = process;
            item.EndCallBack?.Invoke(result);
        }

        /// <summary>
        /// Downmixes the clip and resamples it to Rate by linear interpolation, as 16-bit
        /// little-endian samples.
        /// </summary>
        private static byte[] ToPcm(AudioClip clip)
        {
            int channels = clip.channels;
            float[] data = new float[clip.samples * channels];
            clip.GetData(data, 0);
            int count = (int)((long)clip.samples * Rate / clip.frequency);
            byte[] pcm = new byte[count * 2];
            for (int i = 0; i < count; i++)
            {
                double position = (double)i * clip.frequency / Rate;
                int index = (int)position;
                float a = Mono(data, index, channels);
                float b = Mono(data, Math.Min(index + 1, clip.samples - 1), channels);
                short value = (short)(Mathf.Clamp(a + (b - a) * (float)(position - index), -1f, 1f) * short.MaxValue);
                pcm[i * 2] = (byte)value;
                pcm[i * 2 + 1] = (byte)(value >> 8);
            }
            return pcm;
        }

        private static float Mono(float[] data, int index, int channels)
        {
            float sum = 0;
            for (int c = 0; c < channels; c++)
            {
                sum += data[index * channels + c];
            }
            return sum / channels;
        }
    }
}
