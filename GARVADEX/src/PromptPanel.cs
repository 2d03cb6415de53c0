/*
 * Shows a confirmation panel when PromptPanel_EC.Active is dispatched with a PromptPanelMsg;
 * dispatching it with no message hides the panel. Show copies the message's title, content and
 * button text into the UI. The Yes button hides the panel before it calls YesCallBack.
 */
using Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GARRODEX.EventMechanism;

public class PromptPanel : MonoEvent
{
    [SerializeField]
    private PromptPanelMsg Msg;
    [SerializeField]
    private Button btnYes;
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private Text txtTitle;



    private void Awake()
    {
        Bind(PromptPanel_EC.Active);

        // The panel starts hidden until the first Active event.
        setActive(false);
    }

    public override void Execute(object eventCode, params object[] message)
    {
        switch (eventCode)
        {
            case PromptPanel_EC pp when PromptPanel_EC.Active.Equals(pp):
                if (message.Length == 0)
                {
                    setActive(false);
                    return;
                }
                Msg = message[0] as PromptPanelMsg;
                Show();
                break;
        }
    }

    private void Start()
    {
        btnYes.onClick.AddListener(() =>
        {
            setActive(false);
            if (Msg.YesCallBack != null)
            {
                Msg.YesCallBack();
            }
        });
    }

    private void Show()
    {
        btnYes.GetComponentInChildren<Text>().text = Msg.Yes_text;
        txtTitle.text = Msg.Title;
        txtContent.text = Msg.Content;

        setActive(true);
    }

}

public class PromptPanelMsg
{
    /// <summary>
    /// These defaults apply until SetData or the caller changes them.
    /// </summary>
    public string Title = "提示";
    public string Yes_text = "确定";
    public string No_text = "取消";


    public string Content = string.Empty;


    public System.Action YesCallBack;

    public System.Action NoCallBack;


    /// <summary>
    /// Each SetData call resets Title to its default unless one is passed. This overload leaves
    /// NoCallBack as it was.
    /// </summary>
    public void SetData(string content, System.Action yesCallBack, string title = "提示")
    {
        Content = content;
        YesCallBack = yesCallBack;
        Title = title;
    }

    public void SetData(string content, System.Action yesCallBack, System.Action noCallBack, string title = "提示")
    {
        Content = content;
        YesCallBack = yesCallBack;
        NoCallBack = noCallBack;
        Title = title;
    }

}
