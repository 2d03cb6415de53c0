// Stand-in for the Unity engine: UnityEngine.EventSystems (pointer event data, handler interfaces, EventSystem, UIBehaviour).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Marks the interfaces that receive UI events.
    /// </summary>
    public interface IEventSystemHandler
    {
    }

    /// <summary>
    /// Receives a click.
    /// </summary>
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>
    /// Receives the pointer entering.
    /// </summary>
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    /// <summary>
    /// Receives the pointer leaving.
    /// </summary>
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>
    /// Receives a press.
    /// </summary>
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    /// <summary>
    /// Receives a release.
    /// </summary>
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>
    /// Receives the start of a drag.
    /// </summary>
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    /// <summary>
    /// Receives each drag move.
    /// </summary>
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    /// <summary>
    /// Receives the end of a drag.
    /// </summary>
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    /// <summary>
    /// Receives a drop onto the object.
    /// </summary>
    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    /// <summary>
    /// Data of a UI event.
    /// </summary>
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    /// <summary>
    /// Data of a pointer event: where the pointer is, what it is over and what it drags.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        /// <summary>
        /// Pointer position in screen pixels.
        /// </summary>
        public Vector2 position { get; set; }

        /// <summary>
        /// The object being dragged, if any.
        /// </summary>
        public GameObject pointerDrag { get; set; }

        /// <summary>
        /// The object the pointer is over.
        /// </summary>
        public GameObject pointerEnter { get; set; }

        /// <summary>
        /// The camera of the press; none for screen-space overlay canvases.
        /// </summary>
        public Camera pressEventCamera
        {
            get { return null; }
        }
    }

    /// <summary>
    /// Base of the UI components.
    /// </summary>
    public class UIBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Active and enabled.
        /// </summary>
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    /// <summary>
    /// The scene's event system; the last one enabled is current.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
