using System;

namespace Common.Model
{
    /// <summary>
    /// 房间数据类
    /// </summary>
    [Serializable]
    public class Room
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
        /// 房间名
        /// </summary>
        public virtual string Name { get; set; }
        /// <summary>
        /// 创建人编号
        /// </summary>
        public virtual string CreatorIdNumber { get; set; }
        /// <summary>
        /// 创建人名字
        /// </summary>
        public virtual string CreatorName { get; set; }
        /// <summary>
        /// 学员数量
        /// </summary>
        public virtual int StudentNumber { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public virtual DateTime CreateTime { get; set; }
        /// <summary>
        /// 房间类型
        /// </summary>
        public virtual RoomType RoomType { get; set; }
        /// <summary>
        /// 房间状态
        /// </summary>
        public virtual RoomStatus RoomStatus { get; set; }
        /// <summary>
        /// 任务编号
        /// </summary>
        public virtual string TaskIdNumber { get; set; }
        /// <summary>
        /// 任务名字
        /// </summary>
        public virtual string TaskName { get; set; }
    }
}
