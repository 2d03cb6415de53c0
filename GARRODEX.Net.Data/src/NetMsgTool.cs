/*
 * Frames a message as one leading NetMsgType byte followed by the EncodeTool bytes of the value.
 * DecodeMsg reverses this layout, so both ends must use the same framing.
 */
using GARRODEX.Util;
using System.IO;
using System;

namespace GARRODEX.Net.Data
{
    /// <summary>
    /// 网络通信消息处理工具
    /// </summary>
    public class NetMsgTool
    {
        public static byte[] EncodeMsg(object value, NetMsgType sendType)
        {
            MemoryStream ms = new MemoryStream();//内存流
            BinaryWriter bw = new BinaryWriter(ms);//创建一个二进制写入，放到内存流中
            bw.Write((byte)sendType);// 0 :OperationRequest 1:OperationResponse 2:EventData
            if (value != null)
            {
                byte[] buff = EncodeTool.EncodeObj(value);
                bw.Write(buff);
            }
            // Length is read before the streams are closed because a closed MemoryStream throws on
            // Length. Only Length bytes are copied because GetBuffer can return spare capacity
            // past the written data.
            byte[] buffer = new byte[ms.Length];
            Buffer.BlockCopy(ms.GetBuffer(), 0, buffer, 0, (int)ms.Length);
            bw.Close();
            ms.Close();
            return buffer;
        }

        public static object DecodeMsg(byte[] data, out NetMsgType sendType)
        {
            MemoryStream ms = new MemoryStream(data);
            BinaryReader br = new BinaryReader(ms);
            sendType = (NetMsgType)br.ReadByte();//获取发送类型
            object value = null;
            // A lone type byte, as written for a null value, decodes back to null. Empty data
            // throws on ReadByte.
            if (ms.Length > ms.Position)
            {
                byte[] buff = br.ReadBytes((int)(ms.Length - ms.Position));
                value = EncodeTool.DecodeObj(buff);
            }
            br.Close();
            ms.Close();
            return value;
        }
    }

}
