/*
 * A Slider that records in State whether the pointer was last pressed down or released on it;
 * Reset sets State back to Normal.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 记录按下状态的滑动条
/// </summary>
public class SliderUI : Slider
{
    public SliderState State;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        State = SliderState.Down;
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        State = SliderState.Up;
    }

    public void Reset()
    {
        State = SliderState.Normal;
    }
}
