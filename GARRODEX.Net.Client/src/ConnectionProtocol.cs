namespace GARRODEX.Net.Client
{
    /// <summary>
    /// 通信协议类型
    /// </summary>
  public enum ConnectionProtocol:byte
    {
        /// <summary>
        /// Tcp 
        /// </summary>
        Tcp=1,
    }
}
