/*
 * Carries the reply to an operation: its operation code, a return code, and a payload held either
 * as a byte-keyed parameter dictionary or as one data object. Constructors set the code and at
 * most one payload. No constructor sets ReturnCode, so it stays 0 until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace GARRODEX.Net.Data
{

    [Serializable]
    public sealed class OperationResponse
    {

        public OperationResponse()
        {

        }

        public OperationResponse(byte operationCode)
        {
            this.OperationCode = operationCode;
        }

        public OperationResponse(byte operationCode, object dataContract)
        {
            this.DataContract = dataContract;
            this.OperationCode = operationCode;
        }

        public OperationResponse(byte operationCode, Dictionary<byte, object> parameters)
        {
            this.OperationCode = operationCode;
            this.Parameters = parameters;
        }

        /// <summary>
        /// 响应操作码
        /// </summary>
        public byte OperationCode { get; set; }

        /// <summary>
        /// 返回参数集
        /// </summary>
        public Dictionary<byte, object> Parameters { get; set; }

        /// <summary>
        /// 返回值
        /// </summary>
        public short ReturnCode { get; set; }

        /// <summary>
        /// 返回参数值
        /// </summary>
        public object DataContract { get; set; }

        /// <summary>
        /// Replaces only DataContract, while Parameters and ReturnCode keep their current values.
        /// </summary>
        public void SetParameters(object dataContract)
        {
            this.DataContract = dataContract;
        }

        public void SetParameters(Dictionary<byte, object> parameters)
        {
            this.Parameters = parameters;
        }


    }
}
