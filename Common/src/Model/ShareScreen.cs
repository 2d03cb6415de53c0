using System;

namespace Common.Model
{
    /// <summary>
    /// 共享屏幕类
    /// </summary>
    [Serializable]
    public class ShareScreen
    {
        /// <summary>
        /// 传送者编号
        /// </summary>
        public string TransmitterIdNumber { get; set; }
        /// <summary>
        /// 屏幕数据
        /// </summary>
        public byte[] Datas { get;  set; }

    }
}
