/*
 * Lets the mouse drag a UI panel around its parent rect, but only when the press lands in a strip
 * at the panel's top. OnPointerDown records the pointer's offset from the panel and sets isMove,
 * then LateUpdate calls Drag every frame until OnPointerUp clears it, so the grabbed point stays
 * under the cursor.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragPanel : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    private Camera UICamera;
    private Vector2 ChaZhi;
    private bool isMove;

    public float DragAreaHeight=30;

    /// <summary>
    /// Overlay canvases convert screen points with a null camera, while camera-space canvases need
    /// their worldCamera; any other render mode leaves UICamera null.
    /// </summary>
    void Start()
    {
        Canvas canvas = transform.GetComponentInParent<Canvas>();
        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            UICamera = null;
        }
        else if(canvas.renderMode== RenderMode.ScreenSpaceCamera)
        {
            UICamera = canvas.worldCamera;
        }
    }

    private void Drag()
    {
        Vector2 pos;

        RectTransform canvasRect = transform.parent.GetComponent<RectTransform>();

        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, Input.mousePosition, UICamera, out pos);

        // Clamps the pointer to the parent rect's half extents before subtracting the grab offset,
        // so a parent of width 1920 limits x to -960..960.
        if (pos.x < -canvasRect.rect.width / 2)
        {
            pos = new Vector2(-canvasRect.rect.width / 2, pos.y);
        }
        else if (pos.x > canvasRect.rect.width / 2)
        {
            pos = new Vector2(canvasRect.rect.width / 2, pos.y);
        }

        if (pos.y < -canvasRect.rect.height / 2)
        {
            pos = new Vector2(pos.x, -canvasRect.rect.height / 2);
        }
        else if (pos.y > canvasRect.rect.height / 2)
        {
            pos = new Vector2(pos.x, canvasRect.rect.height / 2);
        }

        transform.GetComponent<RectTransform>().localPosition = pos-ChaZhi;
    }

    private void LateUpdate()
    {
        if (isMove)
        {
            Drag();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 pos;

        RectTransform canvasRect = transform.parent.GetComponent<RectTransform>();

        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, Input.mousePosition, UICamera, out pos);

        ChaZhi = (Vector3)pos - transform.GetComponent<RectTransform>().localPosition;

        // The offset is measured from the panel's pivot. With a centred pivot, height 200 and
        // DragAreaHeight 30, a press at offset y 80 starts a drag and a press at 50 is ignored.
        if (ChaZhi.y < transform.GetComponent<RectTransform>().rect.height / 2-DragAreaHeight)
        {
            return;
        }
        isMove = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isMove = false;
    }
}
