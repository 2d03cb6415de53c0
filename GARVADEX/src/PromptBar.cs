/*
 * Shows a sliding prompt bar in response to PromptBar_EC events. Active with a PromptBar_Msg sets
 * the text and, after the frame ends, tweens the bar's width from 0 to the text width plus 100.
 * Active with anything else, or Hide, tweens the width back to 0 without deactivating the object.
 * StartAction runs when the grow tween ends and EndAction runs when the shrink ends.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GARRODEX.EventMechanism;

public class PromptBar : MonoEvent
{
    private Tweener tweener;

    private RectTransform rect;
    private Text txtContent;

    private PromptBar_Msg msg;

    private Coroutine coroutine;



    private void Awake()
    {
        Bind(PromptBar_EC.Active, PromptBar_EC.Hide);
    }

    public override void Execute(object eventCode, params object[] message)
    {
        switch (eventCode)
        {
            case PromptBar_EC bar:
                switch (bar)
                {
                    case PromptBar_EC.Active:
                        // The cast gives null for any other argument type, so the bar hides
                        // instead. Because msg was already cleared, no EndAction runs in that
                        // case.
                        msg = message[0] as PromptBar_Msg;
                        if(msg==null)
                        {
                            Hide(); // 如果要关闭提示条
                            return;
                        }
                        Show();
                        break;
                    case PromptBar_EC.Hide:
                        Hide();
                        break;
                }
                break;
        }
    }

    private void Start()
    {
        Init();
    }
    
    private void Init()
    {
        txtContent = transform.GetComponentInChildren<Text>();
        rect = transform.GetComponent<RectTransform>();
    }

    private void Show()
    {
        // Init runs again here so Show works even when the event arrives before Start.
        Init();
        txtContent.text = msg.Content;
        rect.sizeDelta = new Vector2(0, rect.rect.height);
        transform.SetAsLastSibling();
        this.setActive(true);

        // Stopping the earlier coroutine cancels its pending auto-hide, so an older timer cannot
        // hide a newer message.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }

        coroutine= StartCoroutine(ShowAnim());
    }

    public void Show(PromptBar_Msg msg)
    {
        this.msg = msg;
        Show();
    }

    private IEnumerator ShowAnim()
    {
        // Waiting until the frame ends lets the layout size the new text before its width is read.
        yield return new WaitForEndOfFrame();

        if (tweener != null)
        {
            tweener.Kill();
        }
        float val = rect.rect.width;
        float endVal = txtContent.transform.GetComponent<RectTransform>().rect.width + 100;


        tweener = DOTween.To(() => { return val; }, x => { val = x; }, endVal, 0.5f);
        tweener.SetEase(Ease.OutBack);
        tweener.onUpdate = () =>
        {
            rect.sizeDelta = new Vector2(val, rect.rect.height);
        };
        tweener.onComplete = () =>
        {
            if (msg.StartAction != null)
            {
                msg.StartAction();
            }
        };

        // Timers under 100 seconds hide the bar automatically, counted from when the grow tween
        // starts. A timer of 100 or more keeps the bar up until a Hide event.
        if (msg.Timer < 100)
        {
            yield return new WaitForSeconds(msg.Timer);
            Hide();
        }
    }
    
    private void Hide()
    {
        if (tweener != null)
        {
            tweener.Kill();
        }

        float val = rect.rect.width;

        tweener = DOTween.To(() => { return val; }, x => { val = x; }, 0, 0.2f);
        tweener.onUpdate = () =>
          {
          rect.sizeDelta = new Vector2(val, rect.rect.height);
          };

        tweener.onComplete = () =>
          {
              if(msg != null && msg.EndAction!=null)
              {
                  msg.EndAction();
              }
          };
    }

    private void OnDisable()
    {
        Init();
        rect.sizeDelta = new Vector2(0, rect.rect.height);
    }

}
