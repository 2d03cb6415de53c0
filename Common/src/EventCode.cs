namespace Common
{
    /// <summary>
    /// 事件码
    /// </summary>
    public enum EventCode:byte
    {
        /// <summary>
        /// 测试
        /// </summary>
        Test,
        /// <summary>
        /// 推送任务
        /// </summary>
        PushAssignment,
        /// <summary>
        /// 更新房间
        /// </summary>
        UpdateRoom,
        /// <summary>
        /// 结束考核
        /// </summary>
        EndKaoHe,
        /// <summary>
        /// 接收共享屏幕
        /// </summary>
        ReceiveShareScreen,
        /// <summary>
        /// 结束接收共享屏幕
        /// </summary>
        EndReceiveShareScreen,
        /// <summary>
        /// 开始共享屏幕
        /// </summary>
        StartShareScreen,
        /// <summary>
        /// 结束共享屏幕
        /// </summary>
        EndShareScreen
    }

    /// <summary>
    /// 推送任务请求数据
    /// </summary>
    public enum PushAssignmentRequestData:byte
    {
        /// <summary>
        /// 房间编号
        /// </summary>
        RoomIdNumber,
        /// <summary>
        /// 任务编号
        /// </summary>
        AssignmentIdNumber
    }
}
