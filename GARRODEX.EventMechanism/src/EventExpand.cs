/*
 * Extension methods let any IMsgBind or IMsgDispatch implementer bind, publish or unbind through
 * EventManager.Instance without deriving from DefaultEvent or MonoEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using GARRODEX.EventMechanism;

namespace GARRODEX.EventMechanism
{
    public static class EventExpand
    {
        public static void Bind(this IMsgBind self, object eventCode,IEventBase eventBase)
        {
            // A null code is logged and dropped here, because passing it on to the dictionary
            // lookup in Add would throw.
            if (eventCode==null)
            {
                Debug.Log("RegisterMsg:" + eventCode + " is Null or Empty");
                return;
            }
            EventManager.Instance.Add(eventCode, eventBase);
        }

        public static void Dispatch(this IMsgDispatch sender,object eventCode, params object[] message)
        {
            EventManager.Instance.Execute(eventCode, message);
        }

        public static void UnBind(this IMsgDispatch sender,object eventCode,IEventBase eventBase)
        {
            // The sender's type only selects this extension, and a code with no handlers just logs
            // a warning.
            EventManager.Instance.Remove(eventCode,eventBase);
        }
    }
}
