namespace GARRODEX.Net.Client
{
    /// <summary>
    /// 状态码
    /// </summary>
  public enum StatusCode
    {
        /// <summary>
        /// 连接成功
        /// </summary>
        Connect=1024,
        /// <summary>
        /// 断开连接
        /// </summary>
        Disconnect=1025,
        /// <summary>
        /// 不能连接
        /// </summary>
        NotConnect=1026,

    }
}
