/*
 * A panel driven by events that shows a waiting message. WaitingPanel_EC.Active with a
 * WaitingPanel_Msg sets the text and starts a timed sequence, and WaitingPanel_EC.Hide stops the
 * sequence and hides the panel. After a short delay the sequence makes the CanvasGroup fully
 * visible; after Msg.DelayTimer more seconds it hides the panel and runs Msg.CallBack. Each Active
 * or Hide first stops the stored coroutine, so only one stage is running at a time.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GARRODEX.EventMechanism;

/// <summary>
/// 等待回复面板  一直激活状态  使用的时候 调用该面板改变文本 激活面板    无回应的时候一段时间后弹框 有回应的时候 关闭
/// </summary>
public class WaitingPanel : MonoEvent
{
    [SerializeField]
    private Text txtContent;
    private WaitingPanel_Msg Msg;
    private Coroutine coroutine;

    private void Awake()
    {
        Bind(WaitingPanel_EC.Active, WaitingPanel_EC.Hide);
        setActive(false);
    }

    public override void Execute(object eventCode, params object[] message)
    {
        switch (eventCode)
        {
            case WaitingPanel_EC eventType:
                switch (eventType)
                {
                    case WaitingPanel_EC.Active:
                        // message[0] must be a WaitingPanel_Msg; a null one hides the panel
                        // instead of showing it.
                        Msg = (WaitingPanel_Msg)message[0];
                        if (Msg==null)
                        {
                            setActive(false);
                            return;
                        }
                        Active();
                        break;
                    case WaitingPanel_EC.Hide:
                        if (coroutine!=null)
                        {
                            StopCoroutine(coroutine);
                        }
                        setActive(false);
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }
    private void Active()
    {
        txtContent.text = Msg.Content;
        if (coroutine!=null)
        {
            StopCoroutine(coroutine);
        }
        // A panel that is already active waits 0.5 s before setting alpha to 1. A hidden one is
        // activated at alpha 0 and waits 1 s, so a Hide that arrives within that delay hides it
        // before it was ever visible.
        if (gameObject.activeSelf)
        {
            coroutine = StartCoroutine(Delay(0.5f, () =>
            {
                transform.GetComponent<CanvasGroup>().alpha = 1;
                // The inner coroutine replaces the stored one, so Hide or a new Active stops
                // whichever stage is currently running.
                coroutine = StartCoroutine(Delay(Msg.DelayTimer, () =>
                {
                    // The panel is hidden before CallBack runs, so the callback can show it again.
                    setActive(false);
                    if (Msg.CallBack !=null)
                    {
                        Msg.CallBack();
                    }
                }));
            }));
        }
        else
        {
            transform.GetComponent<CanvasGroup>().alpha = 0;
            setActive(true);
            coroutine = StartCoroutine(Delay(1f, () =>
            {
                transform.GetComponent<CanvasGroup>().alpha = 1;
                coroutine = StartCoroutine(Delay(Msg.DelayTimer, () =>
                {
                    setActive(false);
                    if (Msg.CallBack != null)
                    {
                        Msg.CallBack();
                    }
                }));
            }));
        }
    }

    /// <summary>
    /// Waits timer seconds of scaled time, then runs action if it is not null.
    /// </summary>
    IEnumerator Delay(float timer,Action action)
    {
        yield return new WaitForSeconds(timer);
        action?.Invoke();
    }
}

/// <summary>
/// Content is the text to show, DelayTimer is how many seconds the panel stays visible, and
/// CallBack runs when that time runs out.
/// </summary>
public class WaitingPanel_Msg
{
    public string Content = string.Empty;
    public Action CallBack;
    /// <summary>
    /// The default of 10e6 (ten million seconds) applies only to the constructor that takes content
    /// alone, so that form effectively never times out; the other two constructors default to 10.
    /// </summary>
    public float DelayTimer = 10e6f;
    public WaitingPanel_Msg(string content)
    {
        Content = content;
    }

    public WaitingPanel_Msg(string content,Action callBack,float delayTimer=10f)
    {
        Content = content;
        CallBack = callBack;
        DelayTimer = delayTimer;
    }
    
    /// <summary>
    /// Content stays empty with this constructor.
    /// </summary>
    public WaitingPanel_Msg( Action callBack, float delayTimer = 10f)
    {
        CallBack = callBack;
        DelayTimer = delayTimer;
    }
}
