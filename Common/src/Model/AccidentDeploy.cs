using System;

namespace Common.Model
{
    /// <summary>
    /// 事故配置类
    /// </summary>
    [Serializable]
    public class AccidentDeploy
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
        /// 名字
        /// </summary>
        public string Name { get; set; }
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
        /// 任务场景
        /// </summary>
        public AssignmentScene AssignmentScene { get; set; }
        /// <summary>
        /// 事故区域
        /// </summary>
        public string AccidentPos { get; set; }
        /// <summary>
        /// 事故类型
        /// 逗号分隔
        /// </summary>
        public string AccidentTypes { get; set; }
        /// <summary>
        /// 事故配置数据
        /// </summary>
        public string DeployData {  get; set; }
    }
}
