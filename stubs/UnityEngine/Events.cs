// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent and UnityAction).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>
    /// A callback without arguments.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// A callback with one argument.
    /// </summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Base of the events: the listeners added at run time.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal List<object> listeners = new List<object>();

        /// <summary>
        /// Removes every listener added with AddListener.
        /// </summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        /// <summary>
        /// A separate event with the same listeners (for an instantiated copy).
        /// </summary>
        internal UnityEventBase Copy()
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.ToList();
            return copy;
        }
    }

    /// <summary>
    /// An event without arguments; listeners run in the order added.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>
        /// Calls the listeners present when the call starts.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                call();
            }
        }
    }

    /// <summary>
    /// An event with one argument; listeners run in the order added.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        /// <summary>
        /// Calls the listeners present when the call starts.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToList())
            {
                call(arg0);
            }
        }
    }
}
