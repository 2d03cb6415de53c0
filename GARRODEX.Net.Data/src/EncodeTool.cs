using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GARRODEX.Util
{
    /// <summary>
    /// Turns message objects into bytes and frames them as length-prefixed packets.
    /// </summary>
    public static class EncodeTool
    {
        /// <summary>
        /// Serializes a [Serializable] object with BinaryFormatter.
        /// </summary>
        public static byte[] EncodeObj(object value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, value);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Deserializes bytes written by EncodeObj.
        /// </summary>
        public static object DecodeObj(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }

        /// <summary>
        /// Frames a body as a packet: its length as a little-endian Int32, then the body.
        /// </summary>
        public static byte[] EncodePacket(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write(data.Length);
                bw.Write(data);
                bw.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Takes one whole packet body off the front of the cache; returns null and leaves the
        /// cache untouched while the packet is incomplete.
        /// </summary>
        public static byte[] DecodePacket(ref List<byte> dataCache)
        {
            if (dataCache.Count < 4)
                return null;
            int length = dataCache[0] | dataCache[1] << 8 | dataCache[2] << 16 | dataCache[3] << 24;
            if (dataCache.Count - 4 < length)
                return null;
            byte[] data = dataCache.GetRange(4, length).ToArray();
            dataCache.RemoveRange(0, 4 + length);
            return data;
        }
    }
}
