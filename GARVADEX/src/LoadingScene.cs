/*
 * Fills in the display hooks of AsyncLoadScene. SetSlider shows progress on the slider and as a
 * one-decimal percentage, so 0.456 gives "45.6%". SetLoadingImg loads a sprite from
 * Resources/LoadingImg and keeps the current image if none is found.
 */
using UnityEngine;
using UnityEngine.UI;
using GARRODEX.Scene;

public class LoadingScene : AsyncLoadScene
{
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Image image;
    [SerializeField]
    private Text txtShow;

    protected override void SetSlider(float value)
    {
        slider.value = value;
        txtShow.text = (value * 100).ToString("F1") + "%";
    }

    protected override void SetLoadingImg(string loadingImgName)
    {
        Sprite sprite = Resources.Load<Sprite>("LoadingImg/" + loadingImgName);
        if (sprite != null)
        {
            image.sprite = sprite;
        }
    }


}
