/*
 * Recording panel used for the second course. Record starts the microphone through RecordMgr,
 * shows the panel and runs ContentAnim, which animates dots, counts elapsed seconds against
 * MaxSecond and ends the take at the limit. While recording, RecordMgr feeds amplitudes to
 * SetAmplitude, which drives a bar meter and, when AutoEnd is set, stops after enough quiet. Every
 * ending goes through Stop, which cancels the timer, detaches the amplitude callback and stops
 * RecordMgr, then passes the clip or null to the chosen callback. JieShuLuYinFun and
 * BaoCunLuYinFun only toggle the second-course buttons and indicators.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GARRODEX.EventMechanism;
using GARRODEX.YuYin;

/// <summary>
/// 主要逻辑： 按下开始录音->录音点击保存->保存录音显示到页面->点击图标，播放录音
/// </summary>
public class RecordingPanel_Course2 : MonoEvent
{

    #region 针对2课的课程，这里修改了一些细节
    public static RecordingPanel_Course2 Instance;
    public Button JieShuLuYin, BoFangLuYin, BaoCunLuYin;
    #endregion

    /// <summary>
    /// Settings of the current take; kept until the next Record replaces them.
    /// </summary>
    private RecordingMsg recordingMsg;
    /// <summary>
    /// Handle to the running ContentAnim, so a restart or Stop can cancel it.
    /// </summary>
    private Coroutine coroutine;
    [SerializeField] private Text txtShow;
    [SerializeField] private Text txtTime;
    [SerializeField] private Transform AmplitudeContent;
    /// <summary>
    /// Filled in Start from AmplitudeContent's children in order; ShowAmplitudeItemNum lights the
    /// first n of them.
    /// </summary>
    private List<Transform> AmplitudeItems = new List<Transform>();
    [SerializeField] private Button btnEnd;

    /// <summary>
    /// 是否是收声音开始的情况
    /// </summary>
    private bool IsStartPosTriggerAutoEnd = true;

    [SerializeField] private Image image_gxz;
    [SerializeField] private GameObject txtContent_gxz;
    [SerializeField] private GameObject txtTime_gxz;
    /// <summary>
    /// Time of the take's start or of its last loud sample; quiet time is measured from here.
    /// </summary>
    private DateTime AutoEndDelayTimer;
    /// <summary>
    /// Latched once an auto end fires, so later amplitude samples cannot trigger a second stop.
    /// </summary>
    private bool IsInEnd;
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        for (int i = 0; i < AmplitudeContent.childCount; i++)
        {
            AmplitudeItems.Add(AmplitudeContent.GetChild(i));
        }
        btnEnd.onClick.AddListener(() =>
        {
            End();
        });
        // Stays hidden until a take actually starts.
        gameObject.SetActive(false);
    }

    public void End()
    {
        // A manual end always reports the recorded clip.
        End(true);
    }

    /// <summary>
    /// When withClip is false the end callback gets null instead of the recorded clip, which is how
    /// a silent-start auto end reports "nothing said".
    /// </summary>
    private void End(bool withClip)
    {
        Stop(false, () =>
        {
            if (recordingMsg != null && recordingMsg.RecordEndCallBack != null)
            {
                // The clip is fetched inside the stop callback, after RecordMgr has stopped
                // recording.
                recordingMsg.RecordEndCallBack(withClip ? RecordMgr.Instance.GetAudioClip() : null);
            }
        });

        Debug.Log("停止录音");
    }

    /// <summary>
    /// 结束录音
    /// </summary>
    /// <param name="keepShown"></param>
    /// <param name="action"></param>
    private void Stop(bool keepShown, Action action)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        // Detached before stopping, so SetAmplitude cannot run on samples that arrive during the
        // stop.
        RecordMgr.Instance.AmplitudeCallBack = null;
        RecordMgr.Instance.StopRecord(action);
    }

    /// <summary>
    /// 开始录音
    /// </summary>
    /// <param name="recordingMsg"></param>
    public void Record(RecordingMsg recordingMsg)
    {
        // A null message is ignored and leaves any previous take's settings in place.
        if (recordingMsg == null)
        {
            return;
        }
        this.recordingMsg = recordingMsg;
        // Per-take auto-end state is reset: no loud sample heard yet, timer from now, not ending.
        IsStartPosTriggerAutoEnd = true;
        AutoEndDelayTimer = DateTime.Now;
        IsInEnd = false;
        RecordMgr.Instance.AmplitudeCallBack = null;
        // The callback's flag reports whether the microphone started; the panel and meter are set
        // up only on true.
        RecordMgr.Instance.StartRecord((value) =>
        {
            if (value)
            {

                #region 设置启用
                image_gxz.enabled = true;
                txtContent_gxz.SetActive(true);
                txtTime_gxz.SetActive(true);
                // Re-enables the end button that BaoCunLuYinFun turned off after the last save.
                JieShuLuYin.enabled = true;
                #endregion


                RecordMgr.Instance.AmplitudeCallBack = SetAmplitude;
                // Restarts the quiet timer once the microphone is really running, so the start-up
                // delay does not count as silence.
                AutoEndDelayTimer = DateTime.Now;
                txtTime.text = "00:00/00:00";
                txtShow.text = recordingMsg.Content;
                gameObject.SetActive(true);
                if (coroutine != null)
                {
                    StopCoroutine(coroutine);
                }
                coroutine = StartCoroutine(ContentAnim());
                if (recordingMsg.StartRecordCallBack != null)
                {
                    recordingMsg.StartRecordCallBack(true);
                }
            }
            else
            {
                // On failure the microphone prompt is shown only when the caller supplied a start
                // callback.
                if (recordingMsg.StartRecordCallBack != null)
                {
                    recordingMsg.StartRecordCallBack(false);

                    #region 弹出窗口，提示插入麦克风
                    PromptPanelMsg promptPanelMsg = new PromptPanelMsg();
                    promptPanelMsg.SetData("请插入麦克风",
                        () => { Debug.Log("Yes"); },
                        () =>
                        {
                        }, "提示");
                    Dispatch(PromptPanel_EC.Active, promptPanelMsg);
                    #endregion
                }
            }
        });
        // Pads each part below 10 with a zero, so a 3-minute limit reads 00:00/03:00.
        txtTime.text = "00:00/" + (recordingMsg.Minute >= 10 ? recordingMsg.Minute.ToString() : "0" + recordingMsg.Minute.ToString()) + ":" +
                                (recordingMsg.Second >= 10 ? recordingMsg.Second.ToString() : "0" + recordingMsg.Second.ToString());
    }

    private IEnumerator ContentAnim()
    {
        var Second = 0;
        var Minute = 0;
        var Hour = 0;

        var timer = 0f;
        var PointTimer = 0f;
        int PointNum = 0;

        // The loop variable i advances only when a full second of frame time has built up, so the
        // loop ends after MaxSecond seconds.
        for (int i = 0; i < recordingMsg.MaxSecond;)
        {
            timer += Time.deltaTime;
            PointTimer += Time.deltaTime;

            // Every 0.3 s the dot count cycles 1, 2, 3, 0 after the content text.
            if (PointTimer >= 0.3f)
            {
                PointTimer -= 0.3f;
                PointNum++;
                if (PointNum > 3)
                {
                    PointNum = 0;
                }
                txtShow.text = recordingMsg.Content;
                for (int j = 0; j < PointNum; j++)
                {
                    txtShow.text += ".";
                }
            }

            if (timer >= 1)
            {
                // Subtracting keeps the remainder: 1.02 becomes 0.02, so the count does not drift.
                timer--;
                i++;
                Second++;
                if (Second >= 60)
                {
                    Second = 0;
                    Minute++;
                }
                if (Minute >= 60)
                {
                    Minute = 0;
                    Hour++;
                }
                // Shows elapsed minutes and seconds against the limit; hours are counted but not
                // shown.
                txtTime.text = (Minute >= 10 ? Minute.ToString() : "0" + Minute.ToString()) + ":" +
                               (Second >= 10 ? Second.ToString() : "0" + Second.ToString()) + "/" + (recordingMsg.Minute >= 10 ? recordingMsg.Minute.ToString() : "0" + recordingMsg.Minute.ToString()) + ":" +
                               (recordingMsg.Second >= 10 ? recordingMsg.Second.ToString() : "0" + recordingMsg.Second.ToString()); ;
            }
            yield return new WaitForEndOfFrame();
        }
        // At the time limit, an auto-ending take with an AutoEndCallBack gets the clip there;
        // otherwise RecordEndCallBack gets it via End.
        if (recordingMsg.AutoEnd)
        {
            if (recordingMsg.AutoEndCallBack != null)
            {
                Stop(true,
                    () =>
                    {
                        recordingMsg.AutoEndCallBack(RecordMgr.Instance.GetAudioClip());
                    });
            }
            else
            {
                End();
            }
        }
        else
        {
            End();
        }
    }

    private void SetAmplitude(float amplitude)
    {
        // Silence detection runs only for AutoEnd takes and only until an end has fired.
        if (recordingMsg.AutoEnd)
        {
            if (!IsInEnd)
            {
                // An amplitude of 1 or less counts as quiet.
                if (amplitude <= 1f)
                {
                    // Needs WaitingTimer seconds of quiet, plus 2 while nothing loud has been
                    // heard. With WaitingTimer 3, a silent take ends after 5 s with no clip; after
                    // speech, 3 s of quiet ends it with the clip.
                    if ((DateTime.Now - AutoEndDelayTimer).TotalSeconds >= recordingMsg.WaitingTimer + (IsStartPosTriggerAutoEnd ? 2 : 0))
                    {
                        RecordMgr.Instance.AmplitudeCallBack = null;
                        IsInEnd = true;
                        AutoEndDelayTimer = DateTime.Now;
                        if (recordingMsg.AutoEndCallBack != null)
                        {
                            Stop(true,
                                () =>
                                {
                                    recordingMsg.AutoEndCallBack(IsStartPosTriggerAutoEnd ? null : RecordMgr.Instance.GetAudioClip());
                                });
                        }
                        else
                        {
                            End(!IsStartPosTriggerAutoEnd);
                        }
                    }
                }
                else
                {
                    // A loud sample restarts the quiet timer and marks that speech has begun.
                    AutoEndDelayTimer = DateTime.Now;
                    IsStartPosTriggerAutoEnd = false;
                }
            }
        }

        // Maps the amplitude to a bar count: 20 gives 3 bars, 60 gives 5 and 99 gives 11. Values
        // above 99 leave the meter as it was.
        if (amplitude == 0)
        {
            ShowAmplitudeItemNum(0);
        }
        else if (amplitude <= 25)
        {
            int zhengshu = (int)(amplitude / 7.5f) + 1;
            ShowAmplitudeItemNum(zhengshu);
        }
        else if (amplitude <= 50)
        {
            int zhengshu = (int)(amplitude / 8.333333f) + 1;
            ShowAmplitudeItemNum(zhengshu);
        }
        else if (amplitude <= 75)
        {
            int zhengshu = (int)(amplitude / 12.5f) + 1;
            ShowAmplitudeItemNum(zhengshu);
        }
        else if (amplitude <= 99)
        {
            int zhengshu = (int)(amplitude / 9.5f) + 1;
            ShowAmplitudeItemNum(zhengshu);
        }
    }

    /// <summary>
    /// Only items whose state differs are toggled; a count above the child count lights them all.
    /// </summary>
    private void ShowAmplitudeItemNum(int num)
    {
        for (int i = 0; i < AmplitudeItems.Count; i++)
        {
            if (i < num)
            {
                if (!AmplitudeItems[i].gameObject.activeSelf)
                {
                    AmplitudeItems[i].gameObject.SetActive(true);
                }
            }
            else
            {
                if (AmplitudeItems[i].gameObject.activeSelf)
                {
                    AmplitudeItems[i].gameObject.SetActive(false);
                }
            }
        }
    }

    #region 这里是针对第二课的情况

    public void JieShuLuYinFun()
    {
        // Hides the recording indicator and enables the play and save buttons.
        image_gxz.enabled = false;
        txtContent_gxz.SetActive(false);
        txtTime_gxz.SetActive(false);
        BoFangLuYin.enabled = true;
        BaoCunLuYin.enabled = true;
    }
    public void BaoCunLuYinFun()
    {
        // Disables all three buttons; Record re-enables only the end button when the next take
        // starts.
        BoFangLuYin.enabled = false;
        BaoCunLuYin.enabled = false;
        JieShuLuYin.enabled = false;
    }
    #endregion



}


/// <summary>
/// 录音配置信息
/// </summary>
public class RecordingMsg_Course2
{
    /// <summary>
    /// Text shown on the panel during recording, followed by the animated dots.
    /// </summary>
    public string Content;
    public int MaxSecond;
    public Action<AudioClip> RecordEndCallBack;
    public AudioClip EndClip;
    public Action<bool> StartRecordCallBack;
    public bool AutoEnd;
    public Action<AudioClip> AutoEndCallBack;
    public Action CancelCallBack;
    /// <summary>
    /// Seconds of quiet that end an AutoEnd take once speech has been heard.
    /// </summary>
    public float WaitingTimer = 3;

    public RecordingMsg_Course2()
    {
    }

    /// <summary>
    /// For MaxSecond 3725 these give Hour 1, Minute (3720 / 60) - 60 = 2 and Second 5.
    /// </summary>
    public int Hour
    {
        get
        {
            return MaxSecond / 3600;
        }
    }
    public int Minute
    {
        get
        {
            return (MaxSecond - Second) / 60 - Hour * 60;
        }
    }
    public int Second
    {
        get
        {
            return MaxSecond % 60;
        }
    }

    public RecordingMsg_Course2(string content, int maxSecond, Action<AudioClip> endAction, Action<bool> startAction)
    {
        Content = content;
        MaxSecond = maxSecond;
        RecordEndCallBack = endAction;
        StartRecordCallBack = startAction;
    }

    /// <summary>
    /// Reassigns only the four constructor fields; AutoEnd, the other callbacks and WaitingTimer
    /// keep their values.
    /// </summary>
    public void Change(string content, int maxSecond, Action<AudioClip> endAction, Action<bool> startAction)
    {
        Content = content;
        MaxSecond = maxSecond;
        RecordEndCallBack = endAction;
        StartRecordCallBack = startAction;
    }
}
