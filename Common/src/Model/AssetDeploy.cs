using System;

namespace Common.Model
{
    /// <summary>
    /// 资源配置类
    /// </summary>
    [Serializable]
    public class AssetDeploy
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
        /// 资源配置名字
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
        /// 资源配置数据
        /// </summary>
        public string DeployData { get; set; }
    }
}
