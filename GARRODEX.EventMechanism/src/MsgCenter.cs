using GARRODEX.EventMechanism;
using UnityEngine;

namespace GARRODEX.EventMechanism
{
    public class MsgCenter : MonoBehaviour
    {

        public static MsgCenter Instance = null;

        /// <summary>
        /// The first instance creates the EventManager and survives scene loads. Later copies, for
        /// example from reloading a scene that contains this object, destroy themselves, so the
        /// first registry stays in place.
        /// </summary>
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                new EventManager();
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void Dispatch(object eventCode, params object[] message)
        {
            EventManager.Instance.Execute(eventCode, message);
        }
    }
}
