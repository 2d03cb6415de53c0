/*
 * Central registry mapping each event code to the handlers bound to it, in binding order. Add and
 * Remove maintain that map, and Execute publishes a code by calling each bound handler's Execute
 * with the message. The most recently constructed instance becomes the static Instance, so
 * MsgCenter.Awake must run before any Bind or Dispatch, or those calls dereference a null
 * Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GARRODEX.EventMechanism
{
    public class EventManager : IEventBase
    {

        public static EventManager Instance = null;

        /// <summary>
        /// Keys match by Equals and GetHashCode, so two boxed enum or int codes with the same value
        /// share one handler list.
        /// </summary>
        private Dictionary<object, List<IEventBase>> dict = new Dictionary<object, List<IEventBase>>();

        public EventManager()
        {
            Instance = this;
        }

        public void Execute(object eventCode, params object[] message)
        {
            if (eventCode == null)
            {
                return;
            }
            // An unregistered code only logs a warning. Once the last handler unbinds, Remove
            // deletes the code's entry, so publishing it afterwards also lands here.
            if (!dict.ContainsKey(eventCode))
            {
                Debug.LogWarning("没有注册 ： " + eventCode.GetType().ToString() + "->" + eventCode);
                return;
            }
            // Handlers run in binding order over a copy of the list, so a handler that binds or
            // unbinds the same code during this loop skips no other handler of this publish.
            List<IEventBase> lis = new List<IEventBase>(dict[eventCode]);
            for (int i = 0; i < lis.Count; i++)
            {
                lis[i].Execute(eventCode, message);
            }
        }

        public void Add(object eventCode, IEventBase mono)
        {
            List<IEventBase> list = null;
            if (!dict.ContainsKey(eventCode))
            {
                list = new List<IEventBase>();
                list.Add(mono);

                dict.Add(eventCode, list);
            }
            else
            {
                // Each handler is stored at most once per code, so binding twice still yields one
                // call per publish.
                if (dict[eventCode].Contains(mono))
                    return;
                list = dict[eventCode];
                list.Add(mono);
            }
        }

        public void Add(object[] eventCodes, IEventBase mono)
        {
            for (int i = 0; i < eventCodes.Length; i++)
            {
                Add(eventCodes[i], mono);
            }
        }

        public void Remove(object eventCode, IEventBase mono)
        {
            if (!dict.ContainsKey(eventCode))
            {
                Debug.LogWarning("没有注册 ： " + eventCode.GetType().ToString() + "->" + eventCode);
                return;
            }
            List<IEventBase> list = dict[eventCode];
            list.Remove(mono);
            // Dropping the empty list keeps ContainsKey accurate for Execute's unregistered
            // warning.
            if (list.Count == 0)
                dict.Remove(eventCode);
        }

        public void Remove(object[] eventCodes, IEventBase mono)
        {
            for (int i = 0; i < eventCodes.Length; i++)
            {
                Remove(eventCodes[i], mono);
            }
        }

    }
}
