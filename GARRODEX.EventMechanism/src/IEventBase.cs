/*
 * The one callback EventManager invokes on every handler bound to a published code.
 */
using UnityEngine;

namespace GARRODEX.EventMechanism
{
    public interface IEventBase
    {
        void Execute(object eventCode, params object[] message);
    }
}
