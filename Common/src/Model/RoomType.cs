using System;

namespace Common.Model
{
    /// <summary>
    /// 房间类型
    /// </summary>
    [Serializable]
    public enum RoomType
    {
        /// <summary>
        /// 自习室
        /// </summary>
        ZiXi,
        /// <summary>
        /// 考核室
        /// </summary>
        KaoHe
    }
}
