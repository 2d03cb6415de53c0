using System;

namespace Common.Model
{
    /// <summary>
    /// 获取事故配置类型
    /// </summary>
    [Serializable]
    public enum GainAccidentDeployType
    {
        /// <summary>
        /// 获取所有
        /// </summary>
        All,
        /// <summary>
        /// 获取一个
        /// </summary>
        IdNumber,
        /// <summary>
        /// 获取自己创建的
        /// </summary>
        Creator
    }
}
