/*
 * Handles the server's Test event. The base binds EventCode.Test, Execute unwraps the EventData
 * that NetManger passes as the first message, and OnEvent logs what DictTool.GetValue returns for
 * key 0.
 */
using Common;
using UnityEngine;
using GARRODEX.Net.Data;
using GARRODEX.Util;

public class TestEvent : NetEventBase
{
    public TestEvent() : base(EventCode.Test)
    {

    }

    public override void Execute(object eventCode, params object[] message)
    {
        switch (eventCode)
        {
            case EventCode ec when EventCode.Test.Equals(ec):
                OnEvent(message[0] as EventData);
                break;
        }
    }

    public override void OnEvent(EventData eventData)
    {
        Debug.Log(DictTool.GetValue(eventData.Parameters,0).ToString());
    }
}
