using System;

namespace Common.Model
{
    /// <summary>
    /// 管理员数据类
    /// </summary>
    [Serializable]
    public class Administrator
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
        /// 密码
        /// </summary>
        public virtual string Password { get; set; }
        /// <summary>
        /// 名字
        /// </summary>
        public virtual string Name { get; set; }
        /// <summary>
        /// 登录时间
        /// </summary>
        public virtual DateTime LoginTime { get; set; }
        /// <summary>
        /// 是否在线
        /// </summary>
        public virtual bool IsOnLine { get; set; }
    }
}
