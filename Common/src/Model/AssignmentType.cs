/*
 * Gives an Assignment one of two serializable types, DanRen or DuoRen.
 */
using System;

namespace Common.Model
{
    /// <summary>
    /// 任务类型
    /// </summary>
    [Serializable]
    public enum AssignmentType
    {
        DanRen,
        DuoRen
    }
}
