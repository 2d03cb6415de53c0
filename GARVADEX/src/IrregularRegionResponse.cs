/*
 * Makes the Image on this object ignore pointer hits wherever the sprite's alpha falls below
 * alpahThreshold, so only its more opaque parts take clicks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 放在UI上面接收事件的区域
/// </summary>
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class IrregularRegionResponse : MonoBehaviour
{
    [Tooltip("设定Sprite响应的Alpha阈值")]
    [Range(0, 1)]
    public float alpahThreshold = 0.5f;

    private void Awake()
    {
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.alphaHitTestMinimumThreshold = alpahThreshold;
        }
    }
}
