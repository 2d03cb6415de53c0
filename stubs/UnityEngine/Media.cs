// Stand-in for the Unity engine: audio (AudioClip, AudioSource, Microphone, WAV reading), textures, sprites, Resources, Animator, Animation, renderers, Camera, Canvas.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Audio samples in memory, interleaved by channel.
    /// </summary>
    public sealed class AudioClip : Object
    {
        internal float[] data;

        public int samples { get; private set; }

        public int channels { get; private set; }

        public int frequency { get; private set; }

        /// <summary>
        /// Duration in seconds.
        /// </summary>
        public float length
        {
            get { return (float)samples / frequency; }
        }

        /// <summary>
        /// A silent clip of lengthSamples samples per channel.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        /// <summary>
        /// Copies samples from offsetSamples on into data, wrapping around the clip's end.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = this.data[(offsetSamples * channels + i) % this.data.Length];
            }
            return true;
        }

        /// <summary>
        /// Writes data into the clip from offsetSamples on, wrapping around the clip's end.
        /// </summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++)
            {
                this.data[(offsetSamples * channels + i) % this.data.Length] = data[i];
            }
            return true;
        }
    }

    /// <summary>
    /// Reads RIFF PCM 16-bit WAV data.
    /// </summary>
    internal static class Wav
    {
        /// <summary>
        /// The clip in the bytes, or null when they are not a 16-bit PCM WAV.
        /// </summary>
        internal static AudioClip Read(byte[] bytes, string name)
        {
            if (bytes == null || bytes.Length < 12 || System.Text.Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF" || System.Text.Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
            {
                return null;
            }
            int channels = 0, rate = 0, bits = 0;
            for (int pos = 12; pos + 8 <= bytes.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(bytes, pos, 4);
                int size = BitConverter.ToInt32(bytes, pos + 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(bytes, pos + 10);
                    rate = BitConverter.ToInt32(bytes, pos + 12);
                    bits = BitConverter.ToInt16(bytes, pos + 22);
                }
                else if (id == "data" && bits == 16 && channels > 0)
                {
                    int count = Math.Min(size, bytes.Length - pos - 8) / 2 / channels;
                    AudioClip clip = AudioClip.Create(name, count, channels, rate, false);
                    for (int i = 0; i < count * channels; i++)
                    {
                        clip.data[i] = BitConverter.ToInt16(bytes, pos + 8 + i * 2) / 32768f;
                    }
                    return clip;
                }
                pos += 8 + size + (size & 1);
            }
            return null;
        }

        internal static AudioClip Load(string path)
        {
            return File.Exists(path) ? Read(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path)) : null;
        }
    }

    /// <summary>
    /// Audio file formats.
    /// </summary>
    public enum AudioType
    {
        WAV = 20,
    }

    /// <summary>
    /// Plays a clip: it counts as playing for the clip's length in game time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private AudioClip clipValue;
        private bool playing;
        private double startedAt;

        /// <summary>
        /// The clip to play; changing it stops playback.
        /// </summary>
        public AudioClip clip
        {
            get { return clipValue; }
            set
            {
                playing = false;
                clipValue = value;
            }
        }

        public bool isPlaying
        {
            get { return playing && clipValue != null && isActiveAndEnabled && EngineHost.clock - startedAt < clipValue.length - 1e-5; }
        }

        /// <summary>
        /// Plays the clip from the start; a disabled source logs a warning instead.
        /// </summary>
        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = true;
            startedAt = EngineHost.clock;
        }

        public void Stop()
        {
            playing = false;
        }

        private void OnDisable()
        {
            Stop();
        }
    }

    /// <summary>
    /// The recording device: none unless MICROPHONE_WAV names a WAV file, which then is the one
    /// device and supplies the samples as game time passes.
    /// </summary>
    public static class Microphone
    {
        private static AudioClip clip;
        private static float[] source;
        private static bool looping;
        private static bool recording;
        private static double startedAt;
        private static long written;

        private static string WavFile
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("MICROPHONE_WAV");
                return !string.IsNullOrEmpty(path) && File.Exists(path) ? path : null;
            }
        }

        /// <summary>
        /// The device names: the WAV file's name, or none.
        /// </summary>
        public static string[] devices
        {
            get { return WavFile == null ? new string[0] : new[] { Path.GetFileName(WavFile) }; }
        }

        /// <summary>
        /// Starts recording into a mono clip of lengthSec * frequency samples; null without the device.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            string path = WavFile;
            AudioClip wav = path == null ? null : Wav.Load(path);
            if (wav == null || (!string.IsNullOrEmpty(deviceName) && deviceName != Path.GetFileName(path)))
            {
                Debug.LogError("Microphone device not found: " + deviceName);
                return null;
            }
            float[] mono = new float[wav.samples];
            for (int i = 0; i < mono.Length; i++)
            {
                for (int c = 0; c < wav.channels; c++)
                {
                    mono[i] += wav.data[i * wav.channels + c] / wav.channels;
                }
            }
            source = new float[(long)mono.Length * frequency / wav.frequency];
            for (int i = 0; i < source.Length; i++)
            {
                double at = (double)i * wav.frequency / frequency;
                int k = (int)at;
                float next = k + 1 < mono.Length ? mono[k + 1] : mono[k];
                source[i] = mono[k] + (next - mono[k]) * (float)(at - k);
            }
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            looping = loop;
            recording = true;
            startedAt = EngineHost.clock;
            written = 0;
            return clip;
        }

        /// <summary>
        /// The sample the recording writes next, 0 when not recording.
        /// </summary>
        public static int GetPosition(string deviceName)
        {
            return recording ? (int)(written % clip.samples) : 0;
        }

        public static void End(string deviceName)
        {
            recording = false;
        }

        public static bool IsRecording(string deviceName)
        {
            return recording;
        }

        /// <summary>
        /// Writes the samples due by the current game time (silence after the file's end).
        /// </summary>
        internal static void Advance()
        {
            if (!recording)
            {
                return;
            }
            long due = (long)Math.Round((EngineHost.clock - startedAt) * clip.frequency);
            if (!looping)
            {
                due = Math.Min(due, clip.samples);
            }
            for (; written < due; written++)
            {
                clip.data[written % clip.samples] = written < source.Length ? source[written] : 0f;
            }
            if (!looping && written >= clip.samples)
            {
                recording = false;
            }
        }

        internal static void Clear()
        {
            recording = false;
            clip = null;
            source = null;
        }
    }

    /// <summary>
    /// Base of the textures: a size in pixels.
    /// </summary>
    public class Texture : Object
    {
        public int width { get; internal set; }

        public int height { get; internal set; }
    }

    /// <summary>
    /// An image; only its size is kept.
    /// </summary>
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes the size from PNG data (its IHDR chunk); false when the data is no PNG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                return false;
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    /// <summary>
    /// A part of a texture shown by an Image or SpriteRenderer.
    /// </summary>
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// A sprite (with an empty name) over rect of texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    /// <summary>
    /// Assets in the Resources folder beside the program: PATH.png as a Sprite, PATH.wav as an
    /// AudioClip, named after the file.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// The asset of that type at path (without extension), or null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (systemTypeInstance.IsAssignableFrom(typeof(Sprite)) && File.Exists(file + ".png"))
            {
                Texture2D texture = new Texture2D(0, 0) { name = name };
                texture.LoadImage(File.ReadAllBytes(file + ".png"));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(AudioClip)))
            {
                return Wav.Load(file + ".wav");
            }
            return null;
        }
    }

    /// <summary>
    /// Type of an animator parameter.
    /// </summary>
    public enum AnimatorControllerParameterType
    {
        Bool = 4,
    }

    /// <summary>
    /// A parameter of an animator.
    /// </summary>
    public class AnimatorControllerParameter
    {
        public string name { get; set; }

        public AnimatorControllerParameterType type { get; set; }
    }

    /// <summary>
    /// Drives a figure's animation: records its bool parameters and the state asked for by Play.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly List<string> order = new List<string>();

        /// <summary>
        /// Not in Unity: the state last asked for by Play, or null.
        /// </summary>
        public string currentState { get; private set; }

        /// <summary>
        /// The bool parameters set so far, in the order first set.
        /// </summary>
        public AnimatorControllerParameter[] parameters
        {
            get { return order.Select(n => new AnimatorControllerParameter { name = n, type = AnimatorControllerParameterType.Bool }).ToArray(); }
        }

        public void SetBool(string name, bool value)
        {
            if (!bools.ContainsKey(name))
            {
                order.Add(name);
            }
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void Play(string stateName)
        {
            currentState = stateName;
        }
    }

    /// <summary>
    /// Legacy animation player.
    /// </summary>
    public class Animation : Behaviour
    {
    }

    /// <summary>
    /// Draws a sprite in the world.
    /// </summary>
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>
    /// Text drawn in the world.
    /// </summary>
    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    /// <summary>
    /// A camera.
    /// </summary>
    public class Camera : Behaviour
    {
    }

    /// <summary>
    /// How a Canvas is drawn.
    /// </summary>
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace,
    }

    /// <summary>
    /// The root of a UI.
    /// </summary>
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }
    }

    /// <summary>
    /// Alpha and raycast blocking of a UI subtree.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool blocksRaycasts { get; set; } = true;
    }
}
