/*
 * Sends the heartbeat operation: NetManger dispatches HeartbeatRequest_EC.Request about once a
 * second, and each one sends a request with an empty string under key 1. The base constructor also
 * binds OperationCode.Heartbeat, so server replies arrive here and go to OnOperationResponse,
 * which ignores them.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using GARRODEX.Net.Data;

public class HeartbeatRequest : NetRequestBase
{
    public HeartbeatRequest() : base(OperationCode.Heartbeat)
    {
        Bind(HeartbeatRequest_EC.Request);
    }

    public override void Execute(object eventCode, params object[] message)
    {
        switch (eventCode)
        {
            case HeartbeatRequest_EC hr when HeartbeatRequest_EC.Request.Equals(hr):
                operationRequest.SetParameters(new Dictionary<byte, object> { { 1, string.Empty } });
                Send();
                break;
            case OperationCode oc when OperationCode.Heartbeat.Equals(oc):
                OnOperationResponse(message[0] as OperationResponse);
                break;
        }
    }

    public override void OnOperationResponse(OperationResponse operationResponse)
    {
    }
}
