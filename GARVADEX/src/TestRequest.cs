/*
 * Sends the Test operation and logs its reply. Dispatching TestRequestEventCodeo.Request with a
 * value sends that value under key 0. The reply arrives under OperationCode.Test, and when its
 * return code is ResponCode.Success, the result of DictTool.GetValue for key 0 is logged.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using GARRODEX.Net.Data;
using GARRODEX.Util;

public class TestRequest : NetRequestBase
{
    public TestRequest() : base(OperationCode.Test)
    {
        Bind(TestRequestEventCodeo.Request);
    }

    public override void Execute(object eventCode, params object[] message)
    {
        switch (eventCode)
        {
            case TestRequestEventCodeo.Request when TestRequestEventCodeo.Request.Equals(eventCode):
                // Callers must pass at least one message argument, since message[0] becomes the
                // parameter.
                operationRequest.SetParameters(new Dictionary<byte, object> { { 0, message[0] } });
                Send();
                break;
            case OperationCode oc when OperationCode.Test.Equals(oc):
                OnOperationResponse(message[0] as OperationResponse);
                break;
        }
    }

    public override void OnOperationResponse(OperationResponse operationResponse)
    {
        base.OnOperationResponse(operationResponse);
        if (((ResponCode)operationResponse.ReturnCode).Equals(ResponCode.Success))
        {
            Debug.Log(DictTool.GetValue(operationResponse.Parameters, 0).ToString());
        }
    }
}
