using System;

namespace Common.Model
{
    /// <summary>
    /// 任务场景
    /// </summary>
    [Serializable]
    public enum AssignmentScene
    {
        /// <summary>
        /// 事由管渠
        /// </summary>
        ShiYouGuanQu
    }
}
