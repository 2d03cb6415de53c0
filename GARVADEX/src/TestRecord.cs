/*
 * A test screen that records speech and passes each clip to XunFeiOperationTool.Instance, either
 * as AudioToText or as AudioToJudgeAlgorithm together with the text in PingCeYuanWen, and appends
 * the results to a scrolling log. Each record button opens RecordingPanel with a RecordingMsg.
 * When a clip comes back, the handler stores it as the latest clip, clears the log, raises IsSend
 * and sends the clip. The end callback then lowers IsSend and logs the reply, and while IsSend is
 * up, Update logs the tool's progress on every frame. PlayAudio and SaveAudio act on the latest
 * stored clip. WebSocketManager implements WebSocketMgr on UnityWebSocket, and Start installs it
 * as WebSocketMgr.Instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityWebSocket;
using GARRODEX.EventMechanism;
using GARRODEX.YuYin;
using WebSocket = UnityWebSocket.WebSocket;

/// <summary>
/// 录音测试
/// </summary>
public class TestRecord : MonoEvent
{
    [SerializeField]
    private Button btnTingXie;
    [SerializeField]
    private Button btnPingCe;
    [SerializeField]
    private Button btnClear;
    [SerializeField]
    private Button btnPlayAudio;
    [SerializeField]
    private Button btnSaveAudio;
    [SerializeField]
    private Button btnResetRecord;
    [SerializeField]
    private Text txtLog;
    [SerializeField]
    private Scrollbar scrollbar;
    [SerializeField]
    private InputField PingCeYuanWen;
    [SerializeField]
    private RecordingPanel RecordingPanel;
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private GameObject LuYinBaoCunChengGong;
    private AudioClip audioClip;
    /// <summary>
    /// Set just before a clip is sent and cleared in its end callback; Update logs progress on
    /// every frame while it is true.
    /// </summary>
    bool IsSend = false;
    /// <summary>
    /// 使用在webgl内
    /// </summary>
    public bool IsWebGL;

    
    void Start()
    {
        // Passed to RecordMgr here, before any button can start a recording.
        RecordMgr.Instance.IsWebGL = IsWebGL;
        // Installs a new WebSocketManager as WebSocketMgr.Instance, replacing whatever instance
        // was there before.
        WebSocketMgr.Instance = new WebSocketManager();


        btnClear.onClick.AddListener(() => {
            txtLog.text = string.Empty;
        });

        // Records with 60 passed to RecordingMsg and sends the clip as AudioToText; the reply is
        // logged as plain text.
        btnTingXie.onClick.AddListener(() =>
        {
            Debug.Log("听写");
            RecordingPanel.Record(new RecordingMsg("正在录音", 60, (clip) => {
                // The previous clip is dropped first, so after a failed recording PlayAudio and
                // SaveAudio have no clip to use.
                audioClip = null;
                if (clip!=null)
                {
                    audioClip = clip;
                    txtLog.text = string.Empty;
                    IsSend = true;
                    XunFeiOperationTool.Instance.Send(new XunFeiOperationItem
                    {
                        AudioClip = clip,
                        EndCallBack = (data) => {
                            IsSend = false;
                            // A reply is appended through its string form; a null reply is logged
                            // as a notice instead.
                            SetTXT(data != null ? data + "\n\n" : "data is null\n\n");
                        },
                        XunFeiOperationType = XunFeiOperationType.AudioToText,
                    });
                    return;
                }
               SetTXT("clip is null\n\n");
            },(bool value)=> {
                // The second RecordingMsg callback here only logs the bool it receives.
                Debug.Log(value);
            }));
        });

        // Records with 180 passed to RecordingMsg, plays the clip back at once, then sends it as
        // AudioToJudgeAlgorithm with PingCeYuanWen's current text as Text.
        btnPingCe.onClick.AddListener(() =>
        {
            RecordingPanel.Record(new RecordingMsg("正在录音", 180, (clip) => {
                Debug.Log("1");
                audioClip = null;
                if (clip != null)
                {
                    audioClip = clip;
                    // Stopping first means the new clip starts from its beginning even if another
                    // clip was playing.
                    if (audioSource.isPlaying)
                    {
                        audioSource.Stop();

                    }
                    audioSource.clip = clip;
                    audioSource.Play();
                    txtLog.text = string.Empty;
                    IsSend = true;
                    XunFeiOperationTool.Instance.Send(new XunFeiOperationItem
                    {
                        AudioClip = clip,
                        EndCallBack = (data) => {
                            IsSend = false;
                            if (data != null)
                            {
                                // The reply is cast to Xml_result. total_score and is_rejected are
                                // read from read_chapter.rec_paper.read_chapter and printed next
                                // to a fixed total of 5.
                                SetTXT("评测分数："+((Xml_result)data).read_chapter.rec_paper.read_chapter.total_score + "   总分：5    是否属于乱读：" + ((Xml_result)data).read_chapter.rec_paper.read_chapter.is_rejected +  "\n\n\n");
                            }
                            else
                            {
                                SetTXT("data is null\n\n");
                            }
                        },
                        XunFeiOperationType = XunFeiOperationType.AudioToJudgeAlgorithm,
                        Text = PingCeYuanWen.text,
                    });
                    return;
                }
                SetTXT("clip is null\n\n");
            }, (bool value) => {
               
            }));
        });

        // Follows the same flow as btnPingCe, but it activates RecordingPanel first and plays the
        // clip back through PlayAudio.
        btnResetRecord.onClick.AddListener(() =>
        {
            RecordingPanel.gameObject.SetActive(true);
            RecordingPanel.Record(new RecordingMsg("正在录音",180, (clip) => {
                audioClip = null;
                if (clip != null)
                {
                    audioClip = clip;
                    // PlayAudio reads audioClip, so audioClip must be assigned, as on the line
                    // above, before this call.
                    PlayAudio();
                    txtLog.text = string.Empty;
                    IsSend = true;
                    XunFeiOperationTool.Instance.Send(new XunFeiOperationItem
                    {
                        AudioClip = clip,
                        EndCallBack = (data) => {
                            IsSend = false;
                            if (data != null)
                            {
                                SetTXT("评测分数：" + ((Xml_result)data).read_chapter.rec_paper.read_chapter.total_score +
                                    "   总分：5    是否属于乱读：" + ((Xml_result)data).read_chapter.rec_paper.read_chapter.is_rejected + "\n\n\n");
                            }
                            else
                            {
                                SetTXT("data is null\n\n");
                            }
                        },
                        XunFeiOperationType = XunFeiOperationType.AudioToJudgeAlgorithm,
                        Text = PingCeYuanWen.text,
                    });
                    return;
                }
                SetTXT("clip is null\n\n");
            },(bool value)=> {
                
            }));
        });

        btnPlayAudio.onClick.AddListener(PlayAudio);
        btnSaveAudio.onClick.AddListener(SaveAudio);
    }


    /// <summary>
    /// 保存语音
    /// </summary>
    public void SaveAudio()
    {
        Debug.Log("保存语音");
        string FilePath = Application.streamingAssetsPath + "/" + "SaveAudio" + "/";
        // Always names the file 1.wav and saves the latest recording, dictation included; without
        // one nothing is saved and no success is shown.
        if (audioClip == null)
        {
            SetTXT("clip is null\n\n");
            return;
        }
        WavUtility.SaveForWav(audioClip, FilePath + "1.wav");
        Debug.Log(FilePath + "1.wav");
        // The success prompt is dispatched under PromptPanel_EC.Active. It carries the message, a
        // first action that only logs, an empty second action, and a title.
        PromptPanelMsg msg = new PromptPanelMsg();
        msg.SetData("保存录音成功" + FilePath,()=> {
            Debug.Log("Yes");
        },()=> {

        },"提示");
        Dispatch(PromptPanel_EC.Active, msg);
    }

    /// <summary>
    /// 播放语音
    /// </summary>
    public void PlayAudio()
    {
        Debug.Log("播放语音");
        if (audioSource.isPlaying)
        {
            audioSource.Stop();

        }
        Debug.Log("播放语音:" + audioClip);
        // After a failed recording audioClip is null, and the source is given that null clip.
        audioSource.clip = audioClip;
        audioSource.Play();
    }


    private void Update()
    {
        if (IsSend)
        {
            // A progress line is appended on every frame while waiting, so the log grows by one
            // line per frame until the end callback clears IsSend.
            SetTXT("讯飞解析中:" + XunFeiOperationTool.Instance.Process);
            scrollbar.value = 0;
        }
    }

    private void SetTXT(string txt)
    {
        // Each call appends the text plus one newline and then sets the log's scrollbar to 0.
        txtLog.text += txt + "\n";
        scrollbar.value = 0;
    }

}

/// <summary>
/// Adapts UnityWebSocket to WebSocketMgr. Events are logged and forwarded to the base callbacks,
/// and received text is queued in message.
/// </summary>
public class WebSocketManager : WebSocketMgr
{
    /// <summary>
    /// Null until OpenWebSocket runs, and null again after a close or an error; Send, Close and
    /// Dispose do nothing while it is null.
    /// </summary>
    public WebSocket webSocket;

    /// <summary>
    /// 打开WebSocket
    /// </summary>
    /// <param name="url"></param>
    public override void OpenWebSocket(string url)
    {
        // Each call creates a fresh socket and attaches all four handlers to it before connecting.
        webSocket = new WebSocket(url); 
        webSocket.onOpen += OnOpen;
        webSocket.onClose += OnClose;
        webSocket.onMessage += OnMessage;
        webSocket.onError += OnError;
        if (webSocket == null || webSocket.readyState == WebSocketState.Open || webSocket.readyState == WebSocketState.Closing)
            return;
        // Connect starts the connection; OnOpen or OnError reports how it ends.
        webSocket.Connect();
    }

    public override void Close()
    {
        if (webSocket != null)
        {
            webSocket.Close();
        }
    }

    //建立连接时回调
    void OnOpen(object sender, EventArgs e)
    {
        Debug.Log(string.Format("-WebSocket Open!\n"));
        // The base callbacks are called with ?., so any that are unset are skipped.
        onOpen?.Invoke();
    }
    //关闭连接时回调
    void OnClose(object sender, CloseEventArgs e)
    {
        Debug.Log(string.Format("-WebSocket closed! {0}", e.Code));
        // On close or error all handlers are removed and the socket is dropped. Send then does
        // nothing until OpenWebSocket runs again.
        webSocket.onOpen -= OnOpen;
        webSocket.onClose -= OnClose;
        webSocket.onMessage -= OnMessage;
        webSocket.onError -= OnError;     
        webSocket = null;
        // onClose is raised after the socket has been dropped, so a handler that calls
        // OpenWebSocket starts with a new socket.
        onClose?.Invoke();
    }
    //收到消息时回调
    void OnMessage(object sender, MessageEventArgs e)
    {
        // The text is queued before onMessage fires, so a handler can already read it from
        // message.
        message.Add(e.Data);
        onMessage?.Invoke();
    }

    //出现错误时回调
    void OnError(object sender, ErrorEventArgs e)
    {
        // Performs the same teardown as OnClose; because the handlers are removed, a close that
        // follows this error no longer reaches OnClose.
        webSocket.onOpen -= OnOpen;
        webSocket.onClose -= OnClose;
        webSocket.onMessage -= OnMessage;
        webSocket.onError -= OnError;
        webSocket = null;
        onError?.Invoke();
    }
    //发送消息
    public override void Send(string message)
    {
        if (webSocket != null)
        {
            webSocket.Send(message);
        }
    }

    //发送消息
    public override void Send(byte[] byData)
    {
        if (webSocket != null)
        {
            webSocket.Send(byData);
        }
    }


    /// <summary>
    /// Dispose only closes the socket and leaves clearing webSocket to OnClose.
    /// </summary>
    public override void Dispose()
    {
        if (webSocket != null)
        {
            webSocket.Close();
        }
    }
}
