using System.IO;
using System.Text;
using UnityEngine;

namespace GARRODEX.YuYin
{
    /// <summary>
    /// Writes clips as WAV files.
    /// </summary>
    public static class WavUtility
    {
        /// <summary>
        /// Writes the clip's samples to path as a 16-bit PCM WAV, creating missing folders. A null
        /// clip writes nothing and logs an error.
        /// </summary>
        public static void SaveForWav(AudioClip clip, string path)
        {
            if (clip == null)
            {
                Debug.LogError("没有录音可保存: " + path);
                return;
            }
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            float[] samples = new float[clip.samples * clip.channels];
            clip.GetData(samples, 0);
            int dataSize = samples.Length * 2;
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                // RIFF header, then the "fmt " chunk (PCM), then the "data" chunk.
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(36 + dataSize);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)clip.channels);
                writer.Write(clip.frequency);
                writer.Write(clip.frequency * clip.channels * 2);
                writer.Write((short)(clip.channels * 2));
                writer.Write((short)16);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(dataSize);
                foreach (float sample in samples)
                {
                    writer.Write((short)(Mathf.Clamp(sample, -1f, 1f) * short.MaxValue));
                }
            }
        }
    }
}
