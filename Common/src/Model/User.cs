using System;

namespace Common.Model
{
    /// <summary>
    /// 用户数据类
    /// </summary>
    [Serializable]
    public class User
    {
        /// <summary>
        /// 序列
        /// </summary>
        public virtual int Id { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public virtual string IdNumber { get; set; }
        /// <summary>
        /// 名字
        /// </summary>
        public virtual string Name { get; set; }
        /// <summary>
        /// 用户Ip
        /// </summary>
        public virtual string Ip { get; set; }
        /// <summary>
        /// 连接时间
        /// </summary>
        public virtual DateTime Connect_Time { get; set; }
        /// <summary>
        /// 进入房间时间
        /// </summary>
        public virtual DateTime JoinRoomTime { get; set; }
        /// <summary>
        /// 是否在线
        /// </summary>
        public virtual bool IsOnLine { get; set; }
    }
}
