/*
 * MonoBehaviour counterpart of DefaultEvent. A component binds codes and remembers them, and
 * Unity's OnDestroy unbinds them all, so destroyed objects leave EventManager's lists unless a
 * subclass override skips base.OnDestroy. Subclasses override Execute to handle events.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARRODEX.EventMechanism
{
    public class MonoEvent : MonoBehaviour, IEventBase
    {
        private List<object> list = new List<object>();

        protected void Bind(params object[] eventCodes)
        {
            list.AddRange(eventCodes);
            EventManager.Instance.Add(eventCodes,this);
        }

        protected void UnBind()
        {
            // Binding the same code twice records it twice. If this component was its only
            // handler, the second Remove finds no entry and logs a warning.
            EventManager.Instance.Remove(list.ToArray(),this);
            list.Clear();
        }

        protected virtual void OnDestroy()
        {
            if (list != null)
                UnBind();
        }

        protected void Dispatch(object eventCode, params object[] message)
        {
            EventManager.Instance.Execute(eventCode, message);
        }

        protected void setActive(bool active)
        {
            this.gameObject.SetActive(active);
        }

        public virtual void Execute(object eventCode, params object[] message)
        {

        }
    }
}
