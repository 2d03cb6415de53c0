/*
 * Carries an operation code with a payload held either as a byte-keyed parameter dictionary or as
 * one data object. Each constructor sets at most one payload and leaves the other null.
 */
using System;
using System.Collections.Generic;

namespace GARRODEX.Net.Data
{

    [Serializable]
    public sealed class OperationRequest
    {
        public OperationRequest()
        {

        }

        public OperationRequest(byte operationCode)
        {
            this.OperationCode = operationCode;
        }

        public OperationRequest(byte operationCode, object dataContract)
        {
            this.OperationCode = operationCode;
            this.DataContract = dataContract;
        }

        public OperationRequest(byte operationCode, Dictionary<byte, object> parameters)
        {
            this.OperationCode = operationCode;
            this.Parameters = parameters;
        }

        public byte OperationCode { get; set; }

        public Dictionary<byte, object> Parameters { get; set; }

        public object DataContract{ get; set; }

        /// <summary>
        /// An argument statically typed as Dictionary&lt;byte, object&gt; picks the other overload,
        /// and anything typed as object is stored here by reference.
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
