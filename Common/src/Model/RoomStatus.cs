using System;

namespace Common.Model
{
    /// <summary>
    /// 房间状态
    /// </summary>
    [Serializable]
    public enum RoomStatus
    {
        /// <summary>
        /// 空白
        /// </summary>
        None,
        /// <summary>
        /// 进入考核
        /// </summary>
        InKaoHe,
        /// <summary>
        /// 未进入考核
        /// </summary>
        NotInKaoHe
    }
}
