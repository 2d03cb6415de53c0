using System;

namespace Common.Model
{
    /// <summary>
    /// 获取任务类型
    /// </summary>
    [Serializable]
    public enum GainAssignmentType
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
