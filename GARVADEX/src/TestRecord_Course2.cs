/*
 * Test driver for the recording panel and speech scoring. The evaluate button starts a 180-second
 * take; when the take ends with a clip, the clip is stored, put on the AudioSource and sent
 * through XunFeiOperationTool with the reference text from PingCeYuanWen. The result callback
 * stores total_score, which RetureScore returns. PlayAudio replays the stored clip, and SaveAudio
 * writes it as a WAV under StreamingAssets/SaveAudio using Global.Class_Index and a per-class
 * counter. IsSend marks a pending request, and Update polls progress while it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using GARRODEX.EventMechanism;
using GARRODEX.YuYin;

public class TestRecord_Course2 : MonoEvent
{
    [SerializeField] private Button btnPingCe;

    [SerializeField] private Button btnPlayAudio;

    [SerializeField] private Button btnSaveAudio;

    [SerializeField] private RecordingPanel_Course2 RecordingPanel;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private Text PingCeYuanWen;
    private AudioClip audioClip;
    private bool IsSend;
    public bool IsWebGL;
    private double score;
    private void Start()
    {
        // Every Start assigns a fresh WebSocketManager to WebSocketMgr.Instance.
        WebSocketMgr.Instance = new WebSocketManager();
        btnPingCe.onClick.AddListener(() =>
        {
            // The start callback is empty, so this handler does nothing extra when the microphone
            // fails to start.
            RecordingPanel.Record(new RecordingMsg("正在录音", 180,
                (AudioClip clip) =>
                {
                    // Cleared first, so a take that ends with no clip leaves nothing to play or
                    // save.
                    audioClip = null;
                    if (clip != null)
                    {
                        audioClip = clip;

                        // Stops any playback before the clip is swapped.
                        if (audioSource.isPlaying)
                        {
                            audioSource.Stop();
                        }
                        audioSource.clip = clip;

                        // Stays true until the result callback runs, which stops the progress
                        // polling in Update.
                        IsSend = true;
                        XunFeiOperationTool.Instance.Send(new XunFeiOperationItem()
                        {
                            AudioClip = clip,
                            EndCallBack =
                            ((data) =>
                            {
                                IsSend = false;
                                if (data != null)
                                {
                                    // The result is cast to Xml_result and read from
                                    // read_chapter.rec_paper.read_chapter; the label gives 5 as
                                    // the full mark.
                                    SetTXT("评测分数：" + (((Xml_result)data).read_chapter.rec_paper.read_chapter.total_score) + "   总分：5    是否属于乱读：" + ((Xml_result)data).read_chapter.rec_paper.read_chapter.is_rejected.ToString() + "\n\n\n");
                                    Debug.Log("评分分数："+ ((Xml_result)data).read_chapter.rec_paper.read_chapter.total_score);
                                    // Keeps the last successful score; a null result leaves the
                                    // previous one.
                                    score = ((Xml_result)data).read_chapter.rec_paper.read_chapter.total_score;
                                }
                                else
                                {
                                    Debug.Log("data:null");
                                    SetTXT("data is null\n\n");
                                }
                            }),
                            XunFeiOperationType = XunFeiOperationType.Youle,
                            Text = PingCeYuanWen.text
                        });
                    }
                    else
                    {
                        SetTXT("clip is null\n\n");
                    }
                }, value => { }));
            

        });
        btnPlayAudio.onClick.AddListener(PlayAudio);
        btnSaveAudio.onClick.AddListener(SaveAudio);
    }

    public void SaveAudio()
    {
        Debug.Log("保存语音");
        // Checks audioClip, which each take clears and sets only when it produces a clip.
        if (audioClip == null)
        {
            PromptPanelMsg promptPanelMsg = new PromptPanelMsg();
            promptPanelMsg.SetData("此片段无录音或录音时间较短",
                () => { Debug.Log("yes"); },
                () =>
                {
                }, "提示");
            Dispatch(PromptPanel_EC.Active, promptPanelMsg);
            return;
        }

        string tempAudioSaveDir;

        tempAudioSaveDir = UnityEngine.Application.streamingAssetsPath + "/SaveAudio/";

        // Saves only when Class_Index is exactly "InClass1/" or "InClass2/"; any other value saves
        // nothing and shows no prompt.
        if (Global.Class_Index == "InClass1/")                 //  课堂一
        {
            Debug.Log(tempAudioSaveDir + Global.Class_Index + ".wav");
            // Writes audioSource.clip, which the end callback and PlayAudio both set to audioClip.
            // With counter 0 the file is SaveAudio/InClass1/0.wav.
            WavUtility.SaveForWav(audioSource.clip, tempAudioSaveDir + Global.Class_Index + Global.class1YuYinName + ".wav");
            PromptPanelMsg promptPanelMsg = new PromptPanelMsg();
            promptPanelMsg.SetData("保存录音成功！语音路径为：" + tempAudioSaveDir + Global.Class_Index + Global.class1YuYinName + ".wav",
                () => { Debug.Log("Yes"); },
                () =>
                {
                }, "提示");
            Dispatch(PromptPanel_EC.Active, promptPanelMsg);

            // The counter rises after each save, so the next save gets a new file name.
            Global.class1YuYinName++;
        }
        else if (Global.Class_Index == "InClass2/")                 //  课堂二
        {
            Debug.Log(tempAudioSaveDir + Global.Class_Index + ".wav");
            WavUtility.SaveForWav(audioSource.clip, tempAudioSaveDir + Global.Class_Index + Global.class2YuYinName + ".wav");
            PromptPanelMsg promptPanelMsg = new PromptPanelMsg();
            promptPanelMsg.SetData("保存录音成功！语音路径为：" + tempAudioSaveDir + Global.Class_Index + Global.class2YuYinName + ".wav",
                () => { Debug.Log("Yes"); },
                () =>
                {
                }, "提示");
            Dispatch(PromptPanel_EC.Active, promptPanelMsg);
            Global.class2YuYinName++;
        }

    }

    public void PlayAudio()
    {
        // Same guard as SaveAudio: plays nothing when the last take produced no clip.
        if (audioClip == null)
        {
            PromptPanelMsg promptPanelMsg = new PromptPanelMsg();
            promptPanelMsg.SetData("此片段无录音或录音时间较短",
                () => { Debug.Log("yes"); },
                () =>
                {
                }, "提示");
            Dispatch(PromptPanel_EC.Active, promptPanelMsg);
            return;
        }


        Debug.Log("播放语音");
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        Debug.Log("播放语音:" + audioClip);
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    void Update()
    {
        // Polls progress every frame while a scoring request is pending.
        if (IsSend)
        {
            SetTXT("讯飞解析中:" + XunFeiOperationTool.Instance.Process);
        }
    }
    private void SetTXT(string txt)
    {
    }
    /// <summary>
    /// Returns the last stored score, 0 before any result.
    /// </summary>
    public double RetureScore()
    {
        return score;
    }
}
