namespace Common
{
    /// <summary>
    /// 操作码
    /// </summary>
    public enum OperationCode:byte
    {
        /// <summary>
        /// 测试
        /// </summary>
        Test,
        /// <summary>
        /// 心跳
        /// </summary>
        Heartbeat,
        /// <summary>
        /// 默认
        /// </summary>
        Default,
        /// <summary>
        /// 登录
        /// </summary>
        Login,
        /// <summary>
        /// 退出
        /// </summary>
        Exit,
        /// <summary>
        /// 登录后台
        /// </summary>
        AdministratorLogin,
        /// <summary>
        /// 退出后台
        /// </summary>
        AdministratorExit,
        /// <summary>
        /// 创建房间
        /// </summary>
        CreateRoom,
        /// <summary>
        /// 房间信息
        /// </summary>
        RoomInfo,
        /// <summary>
        /// 移除房间
        /// </summary>
        RemoveRoom,
        /// <summary>
        /// 更新房间
        /// </summary>
        UpdateRoom,
        /// <summary>
        /// 加入房间
        /// </summary>
        JoinRoom,
        /// <summary>
        /// 离开房间
        /// </summary>
        ExitRoom,
        /// <summary>
        /// 推送任务
        /// </summary>
        PushAssignment,
        /// <summary>
        /// 房间用户
        /// </summary>
        RoomPlayers,
        /// <summary>
        /// 创建任务
        /// </summary>
        CreateAssignment,
        /// <summary>
        /// 移除任务
        /// </summary>
        RemoveAssignment,
        /// <summary>
        /// 更新任务
        /// </summary>
        UpdateAssignment,
        /// <summary>
        /// 任务信息
        /// </summary>
        AssignmentInfo,
        /// <summary>
        /// 创建资源配置
        /// </summary>
        CreateAssetDeploy,
        /// <summary>
        /// 移除资源配置
        /// </summary>
        RemoveAssetDeploy,
        /// <summary>
        /// 更新资源配置
        /// </summary>
        UpdateAssetDeploy,
        /// <summary>
        /// 资源配置信息
        /// </summary>
        AssetDeployInfo,
        /// <summary>
        /// 创建事故配置
        /// </summary>
        CreateAccidentDeploy,
        /// <summary>
        /// 移除事故配置
        /// </summary>
        RemoveAccidentDeploy,
        /// <summary>
        /// 更新事故配置
        /// </summary>
        UpdateAccidentDeploy,
        /// <summary>
        /// 事故配置信息
        /// </summary>
        AccidentDeployInfo,
        /// <summary>
        /// 加入任务
        /// </summary>
        JoinAssignment,
        /// <summary>
        /// 离开任务
        /// </summary>
        ExitAssignment,
        /// <summary>
        /// 结束考核
        /// </summary>
        EndKaoHe,
        /// <summary>
        /// 创建小组
        /// </summary>
        CreateTeam,
        /// <summary>
        /// 加入小组
        /// </summary>
        JoinTeam,
        /// <summary>
        /// 离开小组
        /// </summary>
        ExitTeam,
        /// <summary>
        /// 小组信息
        /// </summary>
        TeamInfo,
        /// <summary>
        /// 开始共享屏幕
        /// </summary>
        StartShareScreen,
        /// <summary>
        /// 发送屏幕数据
        /// </summary>
        SendShareScreen,
        /// <summary>
        /// 结束共享屏幕
        /// </summary>
        EndShareScreen
    }

    /// <summary>
    /// 请求数据
    /// </summary>
    public enum RequestData:byte
    {
        /// <summary>
        /// 默认数据
        /// </summary>
        Data,
    }
}
