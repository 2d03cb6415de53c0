using System;

namespace Common.Model
{
    #region
    /// <summary>
    /// 测试数据
    /// </summary>
    [Serializable]
    public class Test
    {
        /// <summary>
        /// Members are virtual, so a subclass or proxy can override every property.
        /// </summary>
        public virtual int Id { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public virtual string Test1 { get; set; }

        /// <summary>
        /// 是否正确
        /// </summary>
        public virtual bool IsRight { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public virtual DateTime NowTime { get; set; }

        /// <summary>
        /// 枚举
        /// </summary>
        public virtual MeiJu MeiJu { get; set; }
    }

    /// <summary>
    /// 枚举
    /// </summary>
    public enum MeiJu
    {
        /// <summary>
        /// Ling is 0, so an unset MeiJu property holds Ling; keep it first.
        /// </summary>
        Ling
    }
    #endregion

}
