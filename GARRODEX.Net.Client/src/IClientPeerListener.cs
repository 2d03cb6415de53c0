using GARRODEX.Net.Data;

namespace GARRODEX.Net.Client
{
    /// <summary>
   /// 客户端事件监听
   /// </summary>
   public interface IClientPeerListener
    {
        /// <summary>
        /// 操作响应
        /// </summary>
        /// <param name="operationResponse"></param>
        void OnOperationResponse(OperationResponse operationResponse);

        /// <summary>
        /// 服务器触发事件
        /// </summary>
        /// <param name="eventData"></param>
        void OnEvent(EventData eventData);

        /// <summary>
        /// 客户端状态修改
        /// </summary>
        /// <param name="statusCode"></param>
        void OnStatusChanged(StatusCode statusCode);

    }
}
