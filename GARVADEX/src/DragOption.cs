/*
 * Lets a UI Image be dragged by showing a copy of its sprite that follows the pointer. OnBeginDrag
 * builds the icon under the nearest Canvas and picks the plane it moves on, OnDrag and
 * SetDraggedPosition move it across that plane, and OnEndDrag destroys it, so m_DraggingIcon is
 * the state all three share. A drag on an Image whose color is not exactly white is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[RequireComponent(typeof(Image))]
public class DragOption : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    // Requires a GraphicRaycaster on a Canvas

    public bool dragOnSurfaces = true;
    /// <summary>
    /// Created in OnBeginDrag and destroyed in OnEndDrag; OnDrag moves it only while it exists.
    /// </summary>
    private GameObject m_DraggingIcon;
    private RectTransform m_DraggingPlane;
    public GameObject thisImage;
    private Image image;
    public int index;
    public void Start()
    {
       
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isGray())
        {
            return;
        }
        // The icon has to sit under a Canvas to render; with none on this object or its parents,
        // no icon is made and OnDrag does nothing.
        var canvas = FindInParents<Canvas>(gameObject);
        if (canvas == null)
            return;

        // We have clicked something that can be dragged.
        // What we want to do is create an icon for this.
        m_DraggingIcon = new GameObject("icon");

        var rt = m_DraggingIcon.AddComponent<RectTransform>();
        rt.anchorMin = new Vector2(0.5f, 0.5f);
        rt.anchorMax = new Vector2(0.5f, 0.5f);
        m_DraggingIcon.transform.SetParent(canvas.transform, false);
        // As last sibling it draws after everything else on the Canvas, so it appears on top.
        m_DraggingIcon.transform.SetAsLastSibling();

        image = m_DraggingIcon.AddComponent<Image>();
        // The icon will be under the cursor.
        // We want it to be ignored by the event system.
        var group = m_DraggingIcon.AddComponent<CanvasGroup>();
        // Without this the icon under the cursor would become data.pointerEnter, and
        // SetDraggedPosition would take the icon itself as the surface to move on.
        group.blocksRaycasts = false;

        image.sprite = GetComponent<Image>().sprite;

        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 200);
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 65);

        if (dragOnSurfaces)
            m_DraggingPlane = transform as RectTransform;
        else
            m_DraggingPlane = canvas.transform as RectTransform;

        SetDraggedPosition(eventData);
    }

    public void OnDrag(PointerEventData data)
    {
        if (isGray())
        {
            return;
        }
        if (m_DraggingIcon != null)
            SetDraggedPosition(data);
    }

    private void SetDraggedPosition(PointerEventData data)
    {
        if (dragOnSurfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
            m_DraggingPlane = data.pointerEnter.transform as RectTransform;

        var rt = m_DraggingIcon.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // Returns false when the pointer ray misses the plane; the icon then keeps its last
        // position and rotation.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
            rt.rotation = m_DraggingPlane.rotation;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (m_DraggingIcon != null)
        { 
            Destroy(m_DraggingIcon);
        }
    }
    /// <summary>
    /// Checks go itself first, then walks up through each parent; returns null for a null go or
    /// when no ancestor has a T.
    /// </summary>
    static public T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        var comp = go.GetComponent<T>();

        if (comp != null)
            return comp;

        Transform t = go.transform.parent;
        while (t != null && comp == null)
        {
            comp = t.gameObject.GetComponent<T>();
            t = t.parent;
        }
        return comp;
    }
    private bool isGray()
    {
        Image image = GetComponent<Image>();
        if (image != null)
        {
            // The comparison is exact, so any tint, or any alpha below one, counts as gray and
            // blocks dragging.
            if(image.color != Color.white)
            {
                return true;
            }
        }
        return false;
    }
}
