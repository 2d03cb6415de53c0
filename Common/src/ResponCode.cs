namespace Common
{
    /// <summary>
    /// 返回码
    /// </summary>
    public enum ResponCode:short
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// 失败
        /// </summary>
        Failed,
    }

    /// <summary>
    /// 返回数据
    /// </summary>
    public enum ResponData :byte
    {
        /// <summary>
        /// Data is byte 0; member order fixes the wire value, so don't reorder.
        /// </summary>
        Data,
    }
}
