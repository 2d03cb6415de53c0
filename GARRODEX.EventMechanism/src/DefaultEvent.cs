/*
 * Base class for subscribers that are not Unity components. Bind remembers its codes and registers
 * this object with EventManager.Instance, UnBind removes every remembered code, and subclasses
 * override Execute to receive dispatched events.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARRODEX.EventMechanism
{
    public class DefaultEvent : IEventBase
    {
        private List<object> list = new List<object>();

        protected void Bind(params object[] eventCodes)
        {
            list.AddRange(eventCodes);
            EventManager.Instance.Add(eventCodes, this);
        }

        protected void UnBind()
        {
            EventManager.Instance.Remove(list.ToArray(), this);
            list.Clear();
        }

        /// <summary>
        /// This class is not a MonoBehaviour, so Unity never calls this method; it runs only when
        /// code calls it.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (list != null)
                UnBind();
        }

        protected void Dispatch(object eventCode, params object[] message)
        {
            EventManager.Instance.Execute(eventCode, message);
        }

        public virtual void Execute(object eventCode, params object[] message)
        {

        }
    }
}
