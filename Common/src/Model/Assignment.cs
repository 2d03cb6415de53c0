using System;

namespace Common.Model
{
    /// <summary>
    /// 任务类
    /// </summary>
    [Serializable]
    public class Assignment
    {
        /// <summary>
        /// 序列
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string IdNumber { get; set; }
        /// <summary>
        /// 任务名字
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 任务类型
        /// </summary>
        public AssignmentType AssignmentType { get; set; }
        /// <summary>
        /// 创建者身份证
        /// </summary>
        public string CreatorIdNumber { get; set; }
        /// <summary>
        /// 创建者名字
        /// </summary>
        public string CreatorName { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 目的
        /// </summary>
        public string MuDi { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string NeiRong { get; set; }
        /// <summary>
        /// 场景
        /// </summary>
        public AssignmentScene AssignmentScene { get; set; }
        /// <summary>
        /// 参与人数
        /// </summary>
        public int PlayerNumber { get; set; }
        /// <summary>
        /// 事故配置编号
        /// </summary>
        public string ShiGuPeiZhiIdNumber { get; set; }
        /// <summary>
        /// 事故配置名字
        /// </summary>
        public string ShiGuPeiZhiName { get; set; }
        /// <summary>
        /// 资源配置编号
        /// </summary>
        public string ZiYuanPeiZhiIdNumber { get; set; }
        /// <summary>
        /// 资源配置名字
        /// </summary>
        public string ZiYuanPeiZhiName { get; set; }
    }
}
