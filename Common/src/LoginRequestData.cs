namespace Common
{
    /// <summary>
    /// 登录请求数据
    /// </summary>
    public enum LoginRequestData:byte
    {
        /// <summary>
        /// 身份证
        /// </summary>
        IdNumber,
        /// <summary>
        /// 名字
        /// </summary>
        Name
    }


    /// <summary>
    /// 房间信息请求数据
    /// </summary>
    public enum RoomInfoRequestData:byte
    {
        /// <summary>
        /// 获取类型
        /// </summary>
        GainType,
        /// <summary>
        /// 房间编号
        /// </summary>
        RoomIdNumber
    }


    /// <summary>
    /// 任务信息请求数据
    /// </summary>
    public enum AssignmentInfoRequestData:byte
    {
        /// <summary>
        /// 获取类型
        /// </summary>
        GainType,
        /// <summary>
        /// 任务编号
        /// </summary>
        AssignmentIdNumber
    }


    /// <summary>
    /// 资源配置信息请求数据
    /// </summary>
    public enum AssetDeployInfoRequestData:byte
    {
        /// <summary>
        /// 获取类型
        /// </summary>
        GainType,
        /// <summary>
        /// 资源配置编号
        /// </summary>
        AssetDeployIdNumber
    }


    /// <summary>
    /// 事故配置信息请求数据
    /// </summary>
    public enum AccidentDeployInfoRequestData:byte
    {
        /// <summary>
        /// 获取类型
        /// </summary>
        GainType,
        /// <summary>
        /// 事故配置编号
        /// </summary>
        AccidentDeployIdNumber
    }


    /// <summary>
    /// 加入任务响应数据
    /// </summary>
    public enum JoinAssignmentResponData:byte
    {
        /// <summary>
        /// 事故配置数据
        /// </summary>
        AccidentDeploy,
        /// <summary>
        /// 资源配置数据
        /// </summary>
        AssetDeploy
    }
}
