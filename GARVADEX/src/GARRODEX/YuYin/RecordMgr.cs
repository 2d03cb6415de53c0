using System;
using UnityEngine;

namespace GARRODEX.YuYin
{
    /// <summary>
    /// Records one take at a time from the first microphone, reporting its level every frame, and
    /// keeps the recorded part as a clip.
    /// </summary>
    public class RecordMgr : MonoBehaviour
    {
        /// <summary>
        /// Longest take in seconds, above every caller's limit.
        /// </summary>
        private const int MaxLength = 300;
        private const int Frequency = 16000;
        /// <summary>
        /// Newest samples the level is taken from (8 ms at 16 kHz).
        /// </summary>
        private const int LevelSamples = 128;

        private static RecordMgr instance;

        /// <summary>
        /// The one recorder, created on first use (again after it was destroyed) and kept across
        /// scene loads.
        /// </summary>
        public static RecordMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("RecordMgr");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<RecordMgr>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Set by callers running in a WebGL build; the recorder uses Microphone either way.
        /// </summary>
        public bool IsWebGL;

        /// <summary>
        /// Gets the level, 0 to 99, of the newest samples every frame while recording.
        /// </summary>
        public Action<float> AmplitudeCallBack;

        private string device;
        private AudioClip recording;
        private float[] levelBuffer;
        private AudioClip clip;

        /// <summary>
        /// Starts a take on the first microphone; callBack gets false when there is none.
        /// </summary>
        public void StartRecord(Action<bool> callBack)
        {
            if (Microphone.devices.Length == 0)
            {
                callBack?.Invoke(false);
                return;
            }
            // A take still running is dropped.
            if (device != null)
            {
                Microphone.End(device);
            }
            clip = null;
            device = Microphone.devices[0];
            recording = Microphone.Start(device, false, MaxLength, Frequency);
            levelBuffer = new float[LevelSamples * recording.channels];
            callBack?.Invoke(true);
        }

        /// <summary>
        /// Ends the take, keeps its recorded part as the clip (null when nothing was recorded), then
        /// runs action.
        /// </summary>
        public void StopRecord(Action action)
        {
            if (device != null)
            {
                int position = Microphone.GetPosition(device);
                Microphone.End(device);
                if (position > 0)
                {
                    float[] data = new float[position * recording.channels];
                    recording.GetData(data, 0);
                    clip = AudioClip.Create("Record", position, recording.channels, recording.frequency, false);
                    clip.SetData(data, 0);
                }
                device = null;
                recording = null;
            }
            action?.Invoke();
        }

        /// <summary>
        /// The last take's clip, or null.
        /// </summary>
        public AudioClip GetAudioClip()
        {
            return clip;
        }

        private void Update()
        {
            if (device == null || AmplitudeCallBack == null)
            {
                return;
            }
            // The level is the peak of the newest samples, 1.0 giving 99.
            float peak = 0;
            int position = Microphone.GetPosition(device);
            if (position >= LevelSamples)
            {
                recording.GetData(levelBuffer, position - LevelSamples);
                foreach (float sample in levelBuffer)
                {
                    peak = Math.Max(peak, Math.Abs(sample));
                }
            }
            AmplitudeCallBack(Math.Min(peak, 1f) * 99);
        }
    }
}
