/*
 * A shared UI helper that shows a record button once SetAudioName supplies a name; clicking the
 * button hides it and opens RecordingPanel1. SaveAudio writes the AudioSource's current clip as a
 * WAV file named after audioName under StreamingAssets/SaveAudio, then adds that name to
 * Global.AudioName.
 */
using UnityEngine;
using UnityEngine.UI;
using GARRODEX.YuYin;

public class SaveRecording : MonoBehaviour
{
    public static SaveRecording instance;

    [SerializeField]
    private GameObject RecordingPanel1;
    public string audioName = "name01";
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    public Button recordingBut;
    public Text text;

    void Awake()
    {
        // Whichever instance runs Awake last becomes the shared instance.
        instance = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        // The button stays hidden until SetAudioName or OpenRecordingPanel shows it.
        recordingBut.gameObject.SetActive(false);
        recordingBut.onClick.AddListener(()=> {
            recordingBut.gameObject.SetActive(false);
            RecordingPanel1.SetActive(true);
        });
    }



    // Update is called once per frame
    void Update()
    {

    }
    public void SetAudioName(string name)
    {
        recordingBut.gameObject.SetActive(true);
        audioName = name;
    }
    public void SaveAudio()
    {
        Debug.Log("保存语音");
        if (audioName != null && audioName != "")
        {
            // Example: with audioName "name01" the file is written to
            // <streamingAssetsPath>/SaveAudio/name01.wav.
            string FilePath = Application.streamingAssetsPath + "/" + "SaveAudio" + "/";
            WavUtility.SaveForWav(audioSource.clip, FilePath + audioName + ".wav");
            Global.AudioName.Add(audioName);

        }
        else
        {
            Debug.LogError("语音名称为空");
        }
    }

    public void CloseRecordingPanel()
    {
        recordingBut.gameObject.SetActive(false);
    }

    public void OpenRecordingPanel()
    {
        recordingBut.gameObject.SetActive(true);
    }
}
