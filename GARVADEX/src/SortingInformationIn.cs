using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class SortingInformationIn : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public SortingInformation sortingInformation;
    private Image image;
    public Color highlightColor;//进入时颜色
    public Color norColor;//默认颜色
    private bool isRight;

    /// <summary>
    /// 拿到本体
    /// </summary>
    void Start()
    {
        image = GetComponent<Image>();
    }

    /// <summary>
    /// 当鼠标指针进入时
    /// </summary>
    public void OnPointerEnter(PointerEventData data)
    {
        // A plain hover without dragging leaves the colour unchanged.
        if (data.pointerDrag == null)
        {
            return;
        }
        image.color = highlightColor;
    }

    /// <summary>
    /// 当自身范围内松开鼠标时
    /// </summary>
    public void OnDrop(PointerEventData data)
    {
        //被从外部拖来的对象。
        GameObject dragObj = data.pointerDrag;
        if (dragObj == null)
        {
            return;
        }
        // A drop counts as correct only when the dragged object's name equals this slot's name.
        if (dragObj.name != this.name)
        {
            image.color = norColor;
        }
        else
        {
            image.color = Color.green;
            // Copy the picture before its reference is cleared below.
            image.sprite = sortingInformation.sprite.sprite;
            sortingInformation.GetComponent<Button>().interactable=false;
            sortingInformation.sprite = null;
            // With raycasts off, the slot gets no further enter or drop events, and isRight keeps
            // the exit that follows from resetting the colour, so it stays green.
            isRight = true;
            image.raycastTarget = false;
        }
    }

    /// <summary>
    /// 当鼠标指针离开自身范围
    /// </summary>
    public void OnPointerExit(PointerEventData data)
    {
        if (!isRight)
        {
            image.color = Color.white;
        }
    }
}
