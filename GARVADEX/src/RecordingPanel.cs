/*
 * Drives one voice-recording session on a Unity panel. Record stores a RecordingMsg, starts
 * RecordMgr, shows the panel and runs ContentAnim, which animates trailing dots and an
 * elapsed/limit counter until MaxSecond whole seconds have passed. Amplitude samples from
 * RecordMgr reach SetAmplitude, which lights a bar of child items and, when AutoEnd is set, ends
 * the session after enough quiet. Every ending goes through Stop, which halts the coroutine,
 * detaches the amplitude callback and stops RecordMgr; the clip is read inside the stop callback.
 * End also saves audio and advances Dialogues, while Cancel shows the recording button again and
 * fires CancelCallBack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using GARRODEX.YuYin;

/// <summary>
/// 录音面板
/// </summary>
public class RecordingPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last panel to awaken is the one reached through it.
    /// </summary>
    public static RecordingPanel Instance;

    /// <summary>
    /// Settings and callbacks of the current session, set by Record and read by the coroutine,
    /// SetAmplitude and the stop callbacks.
    /// </summary>
    RecordingMsg recordingMsg;

    /// <summary>
    /// Holds the running ContentAnim so Record and Stop can halt it before a new run or an ending.
    /// </summary>
    Coroutine coroutine, coroutine_DaoJiShi;

    [SerializeField] private Text txtShow;

    [SerializeField] private Text txtTime;

    /// <summary>
    /// 音幅根
    /// </summary>
    [SerializeField] private Transform AmplitudeContent;
    /// <summary>
    /// 音幅项
    /// </summary>
    List<Transform> AmplitudeItems = new List<Transform>();

    [SerializeField] private Button btnCancel;
    [SerializeField] private Button btnEnd;

    /// <summary>
    /// Time of the session start or the last loud sample; quiet is measured from here.
    /// </summary>
    private DateTime AutoEndDelayTimer;

    /// <summary>
    /// Stays true until the first sample above 1 arrives; while true, the quiet threshold gets 2
    /// extra seconds and an auto-end passes no clip.
    /// </summary>
    bool IsStartPosTriggerAutoEnd = true;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Children are collected in hierarchy order, and that order decides which bar items light
        // first.
        for (int i = 0; i < AmplitudeContent.childCount; i++)
        {
            AmplitudeItems.Add(AmplitudeContent.GetChild(i));
        }
        btnCancel.onClick.AddListener(() =>
        {
            Cancel();
        });
        btnEnd.onClick.AddListener(() =>
        {
            End();
        });
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 取消录音
    /// </summary>
    public void Cancel()
    {
        //通知开始录音并显示
        SaveRecording.instance.recordingBut.gameObject.SetActive(true);

        // Stop gets no callback here, so no clip is read or passed on.
        Stop(false);

        if (recordingMsg!=null&& recordingMsg.CancelCallBack!=null)
        {
            recordingMsg.CancelCallBack();
        }
    }

    /// <summary>
    /// 结束录音
    /// </summary>
    public void End()
    {
        // The public entry always hands the recorded clip on.
        End(true);
    }
    /// <summary>
    /// 结束录音
    /// </summary>
    /// <param name="withClip"></param>
    private void End(bool withClip)
    {
        // The clip is read in the stop callback. When withClip is false, null is passed on.
        Stop(false, () =>
        {
            if (recordingMsg != null)
            {
                recordingMsg.RecordEndCallBack?.Invoke(withClip ? RecordMgr.Instance.GetAudioClip() : null);
            }
        });

        // SaveAudio and NextStep are called as soon as Stop returns, without waiting for RecordMgr
        // to invoke the stop callback.
        SaveRecording.instance.SaveAudio();

        Dialogues.instance.NextStep();
    }

    /// <summary>
    /// 停止录音
    /// </summary>
    /// <param name="keepShown"></param>
    void Stop(bool keepShown, Action action = null)
    {
        // Halting the animation first keeps the time limit from calling End again.
        if (coroutine != null)
        {
            StopCoroutine(this.coroutine);
        }

        // Detaching the amplitude callback stops further auto-end checks and bar updates.
        RecordMgr.Instance.AmplitudeCallBack = null;

        RecordMgr.Instance.StopRecord(action);

        // keepShown true leaves the panel visible for the AutoEndCallBack path; false hides it.
        gameObject.SetActive(keepShown);
    }


    /// <summary>
    /// 开始录音
    /// </summary>
    /// <param name="recordingMsg"></param>
    public void Record(RecordingMsg recordingMsg)
    {
        // A null message is ignored, leaving any current session untouched.
        if (recordingMsg == null)
            return;

        this.recordingMsg = recordingMsg;

        // Auto-end state is reset for each session.
        IsStartPosTriggerAutoEnd = true;
        AutoEndDelayTimer = DateTime.Now;

        IsInEnd = false;

        txtTime.text = "00:00/00:00";
        txtShow.text = recordingMsg.Content;

        // The amplitude callback is hooked only when the start succeeds, and the start result is
        // always forwarded.
        RecordMgr.Instance.StartRecord(value =>
        {
            if (value)
            {
                RecordMgr.Instance.AmplitudeCallBack = SetAmplitude;
            }
            recordingMsg.StartRecordCallBack?.Invoke(value);
        });
        gameObject.SetActive(true);
        if (coroutine != null)
        {
            StopCoroutine(this.coroutine);
        }
        this.coroutine = StartCoroutine(ContentAnim());


        // Overwrites the placeholder with the limit as mm:ss; MaxSecond 95 gives Minute 1 and
        // Second 35, so "00:00/01:35". Hours are not shown.
        txtTime.text = "00:00/" + ((recordingMsg.Minute >= 10 ? recordingMsg.Minute.ToString() : "0" + recordingMsg.Minute.ToString()) + ":" + (recordingMsg.Second >= 10 ? recordingMsg.Second.ToString() : "0" + recordingMsg.Second.ToString()));
    }

    /// <summary>
    /// 显示录音
    /// </summary>
    /// <returns></returns>
	IEnumerator ContentAnim()
    {
        int Second = 0;
        int Minute = 0;
        int Hour = 0;


        float timer = 0;

        float PointTimer = 0;
        int num = 0;

        int PointNum = 0;

        // Counts whole seconds of scaled frame time; a MaxSecond of 0 or less ends the session on
        // the coroutine's first step.
        while (num < recordingMsg.MaxSecond)
        {

            timer += Time.deltaTime;
            PointTimer += Time.deltaTime;
            // Every 0.3 s the dot count steps 1, 2, 3, 0 and the text is rebuilt from Content.
            if (PointTimer >= 0.3f)
            {
                PointTimer -= 0.3f;
                PointNum++;
                if (PointNum > 3)
                {
                    PointNum = 0;
                }

                txtShow.text = recordingMsg.Content;
                for (int i = 0; i < PointNum; i++)
                {
                    txtShow.text += ".";
                }
            }

            if (timer >= 1)
            {
                // Subtracting 1 keeps the fractional remainder so seconds don't drift; at most one
                // second is counted per frame.
                timer--;

                num++;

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


                // Shows elapsed time against the limit, e.g. "01:05/01:35".
                txtTime.text = (Minute >= 10 ? Minute.ToString() : "0" + Minute.ToString()) + ":" + (Second >= 10 ? Second.ToString() : "0" + Second.ToString()) + "/" + (recordingMsg.Minute < 10 ? "0" + recordingMsg.Minute : recordingMsg.Minute.ToString()) + ":" + (recordingMsg.Second < 10 ? "0" + recordingMsg.Second : recordingMsg.Second.ToString());
            }
            yield return new WaitForEndOfFrame();
        }


        // The time limit has been reached.
        if (recordingMsg.AutoEnd)
        {
            if (recordingMsg.AutoEndCallBack != null)
            {
                // Keeps the panel shown and hands the clip to AutoEndCallBack; SaveAudio and
                // NextStep are not called on this path.
                Stop(true, () =>
                {
                    recordingMsg.AutoEndCallBack(RecordMgr.Instance.GetAudioClip());
                });
            }
            else
            {
                End(true);
            }
        }
        else
        {
            End(true);
        }
    }

    /// <summary>
    /// Set once auto-end fires, so later samples cannot trigger it twice.
    /// </summary>
    bool IsInEnd;
    /// <summary>
    /// 麦克风音频强度
    /// </summary>
    /// <param name="amplitude"></param>
    void SetAmplitude(float amplitude)
    {
        if (recordingMsg.AutoEnd && !IsInEnd)
        {
            // Samples of 1 or less count as quiet. With WaitingTimer 3, 5 s of quiet from Record
            // with no speech ends with a null clip; after speech, 3 s of quiet ends with the clip.
            if (amplitude <= 1)
            {
                double time = (DateTime.Now - AutoEndDelayTimer).TotalSeconds;
                if (time >= recordingMsg.WaitingTimer + (IsStartPosTriggerAutoEnd ? 2 : 0))
                {
                    RecordMgr.Instance.AmplitudeCallBack = null;
                    IsInEnd = true;
                    AutoEndDelayTimer = DateTime.Now;
                    if (recordingMsg.AutoEndCallBack != null)
                    {
                        Stop(true, () =>
                        {
                            recordingMsg.AutoEndCallBack(IsStartPosTriggerAutoEnd? null: RecordMgr.Instance.GetAudioClip());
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

        // Maps amplitude to a lit item count: 20 gives 20/7.5 = 2.67, so 3; 40 gives 40/8.33 =
        // 4.8, so 5; 90 gives 90/9.5 = 9.47, so 10. Above 99 the bar is left as it is.
        if (amplitude == 0)
        {
            ShowAmplitudeItemNum(0);
        }
        else if (amplitude <= 25)
        {
            int num = (int)(amplitude / 7.5f) + 1;
            ShowAmplitudeItemNum(num);
        }
        else if (amplitude <= 50)
        {
            int num = (int)(amplitude / 8.333333f) + 1;
            ShowAmplitudeItemNum(num);
        }
        else if (amplitude <= 75)
        {
            int num = (int)(amplitude / 12.5f) + 1;
            ShowAmplitudeItemNum(num);
        }
        else if (amplitude <= 99)
        {
            int num = (int)(amplitude / 9.5f) + 1;
            ShowAmplitudeItemNum(num);
        }
    }

    /// <summary>
    /// 显示几幅
    /// </summary>
    /// <param name="num"></param>
    void ShowAmplitudeItemNum(int num)
    {
        // Lights the first num items and hides the rest, toggling only items whose state differs.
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
}

/// <summary>
/// Per-session settings and callbacks read by RecordingPanel. Hour, Minute and Second split
/// MaxSecond; 3725 gives Hour 1, Second 5 and Minute (3720/60) − 60 = 2.
/// </summary>
public class RecordingMsg
{
    /// <summary>
    /// 录音时要说的话
    /// </summary>
    public string Content;
    /// <summary>
    /// 录制结束时播放的语音
    /// </summary>
    public AudioClip EndClip;

    /// <summary>
    /// 允许录制时间单位秒
    /// </summary>
    public int MaxSecond;

    /// <summary>
    /// 开始录制
    /// </summary>
    public Action<bool> StartRecordCallBack;
    /// <summary>
    /// 录制尺结束后回调
    /// </summary>
    public Action<AudioClip> RecordEndCallBack;

    /// <summary>
    /// 是否自动结束录制
    /// </summary>
    public bool AutoEnd;
    /// <summary>
    /// 自动结束后的回调
    /// </summary>
    public Action<AudioClip> AutoEndCallBack;
    /// <summary>
    /// 等待自动结束的时间
    /// </summary>
    public float WaitingTimer = 3;

    /// <summary>
    /// 取消录制回调
    /// </summary>
    public Action CancelCallBack;

    /// <summary>
    /// 小时
    /// </summary>
    public int Hour => this.MaxSecond / 3600;
    /// <summary>
    /// 分钟
    /// </summary>
    public int Minute => (this.MaxSecond - Second) / 60 - Hour * 60;
    /// <summary>
    /// 秒
    /// </summary>
    public int Second => this.MaxSecond % 60;


    public RecordingMsg()
    {

    }

    /// <summary>
    /// Leaves AutoEnd false, WaitingTimer at 3 and the auto-end and cancel callbacks null.
    /// </summary>
    public RecordingMsg(string content, int maxSecond, Action<AudioClip> endAction, Action<bool> startAction)
    {
        Content = content;
        MaxSecond = maxSecond;
        RecordEndCallBack = endAction;
        StartRecordCallBack = startAction;
    }

    /// <summary>
    /// 改变内容
    /// </summary>
    /// <param name="content"></param>
    /// <param name="maxSecond"></param>
    /// <param name="endAction"></param>
    /// <param name="startAction"></param>
    public void Change(string content, int maxSecond, Action<AudioClip> endAction, Action<bool> startAction)
    {
        // Overwrites only these four fields; AutoEnd, WaitingTimer and the other callbacks keep
        // their values.
        Content = content;
        MaxSecond = maxSecond;
        RecordEndCallBack = endAction;
        StartRecordCallBack = startAction;
    }
}
