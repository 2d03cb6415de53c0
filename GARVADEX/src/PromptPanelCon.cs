using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹框脚本
/// </summary>
public class PromptPanelCon : MonoBehaviour
{
    GameObject TanKuangImage;

    Transform promptPanel;
    Text txtTitle, txtContent;//弹框title文本和内容文本
    Button btnYes, btnNo;//弹框yes按钮和no按钮


    private void Awake()
    {
        //引用弹框脚本
        TanKuangImage = GameObject.Find("弹框遮罩");

        promptPanel = GameObject.Find("弹框").transform;
        txtTitle = GameObject.Find("弹框Title").GetComponent<Text>();
        txtContent = GameObject.Find("弹框Content").GetComponent<Text>();
        btnYes = GameObject.Find("弹框Yes").GetComponent<Button>();
        btnNo = GameObject.Find("弹框No").GetComponent<Button>();


    }
    /// <summary>
    /// 弹框
    /// </summary>
    /// <param name="_txtTitle">弹框Title</param>
    /// <param name="_txtContent">弹框内容</param>
    public void PromptFun(string _txtTitle, string _txtContent)
    {
        // The mask is shown together with the panel, so the scene behind is covered until Yes is
        // pressed.
        TanKuangImage.SetActive(true);
        // Tweens the panel to the centre over 0.3 s. The Yes handler puts it back below the
        // screen.
        promptPanel.DOLocalMove(new Vector3(0, 0, 0), 0.3f);
        txtTitle.text = _txtTitle;
        txtContent.text = _txtContent;
        //弹框确认按钮
        btnYes.onClick.AddListener(() =>
        {
            TanKuangImage.SetActive(false);
            // Sets the position instantly, so the next PromptFun slides it up again from y -900.
            promptPanel.localPosition = new Vector3(0f, -900, 0f);
        });
    }


}
