/*
 * Base for server event handlers: it binds the given event code so dispatches reach Execute, and
 * subclasses override OnEvent.
 */
using UnityEngine;
using GARRODEX.EventMechanism;
using GARRODEX.Net.Data;

public class NetEventBase : DefaultEvent
{
    public Common.EventCode EventCode;
    public NetEventBase(Common.EventCode eventCode)
    {
        EventCode = eventCode;
        Bind(eventCode);
    }

    public virtual void OnEvent(EventData eventData)
    {

    }
}
