/*
 * Holds one event as an event code plus a payload, carried either as a byte-keyed parameter
 * dictionary or as a single data object. Each constructor fills at most one of the two payload
 * properties and leaves the other null. SetParameters replaces one payload later without touching
 * the other.
 */
using System;
using System.Collections.Generic;

namespace GARRODEX.Net.Data
{

    [Serializable]
    public sealed class EventData
    {

        public EventData()
        {

        }

        public EventData(byte eventCode)
        {
            this.EventCode = eventCode;
        }

        public EventData(byte eventCode, object dataContract)
        {
            this.EventCode = eventCode;
            this.DataContract = dataContract;
        }

        public EventData(byte eventCode, Dictionary<byte, object> parameters)
        {
            this.EventCode = eventCode;
            this.Parameters = parameters;
        }

        /// <summary>
        /// 事件码
        /// </summary>
        public byte EventCode { get; set; }

        /// <summary>
        /// 参数集
        /// </summary>
        public Dictionary<byte, object> Parameters { get; set; }

        /// <summary>
        /// 参数值
        /// </summary>
        public object DataContract { get; set; }

        public void SetParameters(object dataContract)
        {
            this.DataContract = dataContract;
        }

        /// <summary>
        /// Overload choice follows the argument's static type: a Dictionary&lt;byte, object&gt;
        /// argument lands here, while anything typed as object goes to DataContract.
        /// </summary>
        public void SetParameters(Dictionary<byte, object> parameters)
        {
            this.Parameters = parameters;
        }

    }

}
