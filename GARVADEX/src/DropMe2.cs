/*
 * Makes a UI slot accept a dragged option image only when the option's index equals the slot's own
 * index. Pointer enter and exit tint the container. Each pass through GetDropSprite records the
 * dragged option's index and, while the slot is empty, the white source image. OnDrop then judges
 * the drop with that recorded index: a right match shows the sprite and grays the source, and a
 * wrong one reddens the container. The close button, shown only while a sprite fills the slot,
 * clears it and turns the source white again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class DropMe2 : MonoBehaviour, IDropHandler, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Image containerImage;
    public Image receivingImage;
    /// <summary>
    /// Captured from containerImage each time the component is enabled, and put back after a right
    /// drop.
    /// </summary>
    private Color normalColor;
    public Color highlightColor;
    public Color norColor;

    /// <summary>
    /// index is the answer this slot expects; dragIndex is the DragOption index most recently read
    /// in GetDropSprite.
    /// </summary>
    public int index;
    private int dragIndex;

    public DropManager DM;
    public Button closeButton;
    /// <summary>
    /// The option image that fed this slot: grayed while its sprite sits here, and turned white
    /// again when the slot is emptied.
    /// </summary>
    public Image orginImage;

    private bool isRight;

    private void Start()
    {
        setCloseButton();
        closeButton.onClick.AddListener(DestroySprite);
    }

   // Use this for initialization
   public void OnEnable()
    {
        if (containerImage != null)
        {
            normalColor = containerImage.color;
        }
        setCloseButton();
    }

    #region IDropHandler 实现

    //拖动物体放置前回调
    public void OnDrop(PointerEventData data)
    {
        // Judges with dragIndex as the last GetDropSprite call left it, normally from
        // OnPointerEnter, because this method calls GetDropSprite only after the judgement.
        JudgeYesOrNo(index, dragIndex);
        if (isRight)
        {
            // A filled slot ignores further right drops until the close button clears it.
            if (receivingImage.overrideSprite != null)
            {
                return;
            }
            containerImage.color = normalColor;

            if (receivingImage == null)
                return;

            Sprite dropSprite = GetDropSprite(data);           
            // DM.canDrop has the final say; if it refuses, the slot stays empty and the source
            // keeps its color.
            if (dropSprite != null && DM.canDrop(dropSprite))
            {                
                receivingImage.overrideSprite = dropSprite;
                receivingImage.color = Color.white;
                orginImage.color = Color.gray;
                setCloseButton();
            }
        }
        else
        {
            if (containerImage == null)
                return;
            if (GetDropSprite(data) != null)
            {
                containerImage.color = Color.red;
            }
        }
    }

    //拖动物体接触放置物体的回调
    public void OnPointerEnter(PointerEventData data)
    {
        if (receivingImage.overrideSprite != null)
        {
            return;
        }

        if (containerImage == null)
            return;

        if (GetDropSprite(data) != null)
        {
            containerImage.color = highlightColor;
        }
    }
    public void OnPointerExit(PointerEventData data)
    {
        if (containerImage == null)
            return;
        if (GetDropSprite(data) != null)
        {
            containerImage.color = norColor;
        }
    }

    private Sprite GetDropSprite(PointerEventData data)
    {
        print(data.pointerDrag);
        var originalObj = data.pointerDrag;
        if (originalObj == null)
            return null;

        var srcImage = originalObj.GetComponent<Image>();
        dragIndex = originalObj.transform.GetComponent<DragOption>().index;
        if (srcImage == null)
            return null;
        
        // Only a white option becomes the source, and only while this slot is empty, so an option
        // already grayed by a drop is not recorded again.
        if(receivingImage.overrideSprite == null && srcImage.color == Color.white)
        {
            orginImage = srcImage;
        }

        return srcImage.sprite;
    }
    #endregion
    public void DestroySprite()
    {
        receivingImage.overrideSprite = null;
        receivingImage.color = Color.gray;
        // With the slot now empty, setCloseButton hides the button and turns orginImage white.
        setCloseButton();
    }


    private void setCloseButton()
    {
        if (closeButton.gameObject == null)
        {
            return;
        }
        if (receivingImage.overrideSprite != null)
        {
            closeButton.gameObject.SetActive(true);  
        }
        else
        {
            closeButton.gameObject.SetActive(false);
            if (orginImage!=null)
            {
                orginImage.color = Color.white; 
            }

        }
    }

    /// <summary>
    /// Sets isRight for OnDrop; for example, slot index 2 with dragged index 2 gives true, and any
    /// other pair gives false.
    /// </summary>
    private void JudgeYesOrNo(int yes,int current)
    {
        if (current == yes)
        {
            isRight = true;
            Debug.Log("答案正确");
        }
        else
        {
            isRight = false;
            Debug.Log("答案错误");
        }
    }
}
