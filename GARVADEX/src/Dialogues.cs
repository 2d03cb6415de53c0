/*
 * Runs a scripted lesson dialogue. It loads the XML dialogue file for the current StepManager
 * stage from StreamingAssets, flattens each entry into one separator-joined string and steps
 * through the entries by index. Showing an entry updates the speaker and text labels, and may do
 * any of these: pop a hint whose confirm advances the dialogue, switch stage and load that stage's
 * file, or open or close the recording panel. It then calls the current stage's step handler.
 * Loading runs as a coroutine, so dialogues_list and dialogue_count are only filled once loadXML
 * finishes, and Global.step mirrors the shown index.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class Dialogues : MonoBehaviour
{

    public static Dialogues instance;

    /// <summary>
    /// Voiceover switches these by index up to 4, so the Production switch needs at least five
    /// toggles; Start turns on index 0.
    /// </summary>
    [SerializeField]
    public List<Toggle> toggleStep = new List<Toggle>();

    [SerializeField]
    private Button stepBut;

    [SerializeField]
    private Text roleName;

    [SerializeField]
    private Text recordDialog;

    /// <summary>
    /// Joins the six fields of a dialogue entry; XML text cannot hold this control character, so
    /// no field's own text shifts the fields after it.
    /// </summary>
    const char FieldSeparator = '\u001F';

    /// <summary>
    /// One joined string per XML entry; replaced with a new list on every load.
    /// </summary>
    List<string> dialogues_list;
    /// <summary>
    /// Index of the entry on screen; NextStep increments it before showing, so after a load at 0
    /// the first NextStep shows entry 1.
    /// </summary>
    int dialogue_index;
    int dialogue_count;

    string role;
    string role_detail;
    string role_content;
    string role_saveAudioName;
    string role_animation;
    string role_step;

    System.Action action_LeadIn01;
    /// <summary>
    /// Given to the hint panel as its confirm callback, so dismissing a voiceover hint advances the
    /// dialogue.
    /// </summary>
    System.Action nextStep;

    string data;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        stepBut.onClick.AddListener(NextStep);

        action_LeadIn01 = LeadIn_Step01;
        nextStep = NextStep;

        // Only starts the load coroutine; entry 0 is shown later by loadXML, not here.
        StepReadXML();

        toggleStep[0].isOn = true;
    }

    private void Update()
    {
    }

    /**
     * 指定第几个步骤
     **/
    public void Step(int iStep)
    {
        // Only the upper bound is checked: with 10 entries Step(9) shows the last entry and
        // Step(10) just logs.
        if (iStep < dialogue_count)
        {
            dialogues_handle(iStep);
            dialogue_index = iStep;
        }
        else
        {
            Debug.Log("超过步骤");
        }
    }

    /**
     * 对对话的分析
     * index：第几步
     **/
    private void dialogues_handle(int index)
    {
        dialogue_index = index;
        Global.step = dialogue_index;
        // Each entry holds six fields joined by FieldSeparator, which no field's text contains.
        string[] role_pack = dialogues_list[index].Split(FieldSeparator);
        role = role_pack[0];
        role_detail = role_pack[1];
        role_content = role_pack[2];
        role_saveAudioName = role_pack[3];
        role_animation = role_pack[4];
        role_step = role_pack[5];

        // Role and detail are the first two fields; the remaining fields feed Voiceover and the
        // recording panel.
        roleName.text = role + ":";
        recordDialog.text = role_detail;


        Voiceover(role, role_detail, role_step);
    }


    private void Voiceover(string role, string role_detail, string role_step)
    {
        if (role == "voiceover")
        {
            // Takes the second underscore-separated part of the detail as the hint text, so
            // "a_b_c" shows "b"; a detail with no underscore throws here.
            string tip = role_detail.Split('_')[1];
            GARVADEX.HintPanel.instance.HintPanelMsg(tip, nextStep, null, "系统提示");
        }
        else if (role == "SceneChange")
        {
            Debug.Log("role_detail:   " + role_detail);
            // Each stage switch sets the new StepControl and moves the highlight from the previous
            // stage's toggle to the next one.
            if (role_detail == "Presentation")
            {
                StepManager.instance.stepControl = StepControl.Presentation;
                toggleStep[0].isOn = false;
                toggleStep[1].isOn = true;
            }
            else if (role_detail == "Consolidation")
            {
                StepManager.instance.stepControl = StepControl.Consolidation;
                toggleStep[1].isOn = false;
                toggleStep[2].isOn = true;
            }
            else if (role_detail == "Practice")
            {
                StepManager.instance.stepControl = StepControl.Practice;
                toggleStep[2].isOn = false;
                toggleStep[3].isOn = true;
            }
            else if (role_detail == "Production")
            {
                StepManager.instance.stepControl = StepControl.Production;
                toggleStep[3].isOn = false;
                toggleStep[4].isOn = true;
            }
            // Reloads for the new stage; the coroutine later replaces the list and shows entry 0
            // of the new file, while this call continues straight on with the old list.
            StepReadXML();
        }

        // Only an entry whose detail equals this literal opens the recording panel, and every
        // other entry closes it. An empty save name keeps whatever name the panel already has.
        if (role_detail == "语音录入......")
        {
            SaveRecording.instance.OpenRecordingPanel();
            if (role_saveAudioName != "")
            {
                SaveRecording.instance.SetAudioName(role_saveAudioName);
            }
        }
        else
        {
            SaveRecording.instance.CloseRecordingPanel();
        }
        // Runs for every entry, using the stage as it stands after any switch above.
        StepChange();

    }

    /// <summary>
    /// 引入游戏界面的剧情
    /// </summary>
    public void LeadIn_Step01()
    {
        StartCoroutine(loadTexture());
    }

    /// <summary>
    /// Loads PPT1.png from StreamingAssets, wraps the whole texture in a sprite with a centred
    /// pivot, puts it on the intro slide, then advances the dialogue.
    /// </summary>
    IEnumerator loadTexture()
    {
        WWW www_jpg = new WWW(Application.streamingAssetsPath + "/PPT/PPT1.png");
        yield return www_jpg;

        Sprite mSprite = Sprite.Create(www_jpg.texture, new Rect(0, 0, www_jpg.texture.width, www_jpg.texture.height), new Vector2(0.5f, 0.5f));
        print(mSprite.name + "````````");
        IntroductionManager.instance.ppt.sprite = mSprite;

        NextStep();
    }

    public void NextStep()
    {
        // Past the end the index keeps growing on each call; those calls only log.
        dialogue_index++;
        if (dialogue_index < dialogue_count)
        {
            dialogues_handle(dialogue_index);
        }
        else
        {
            Debug.Log("已经完成对话");
        }

        //检查Dialogues物体中AudioSource组建剩余的音频文件
        transform.GetComponent<AudioSource>().clip = null;
    }


    // 步骤控制
    void StepChange()
    {

        // Dispatches to the per-stage handler for whichever stage is current; unknown values do
        // nothing.
        switch (StepManager.instance.stepControl)
        {
            case StepControl.Introduction:
                IntroductionManager.instance.IntroductionStep();
                break;
            case StepControl.Presentation:
                StepManager.instance.PresentationStep();
                break;
            case StepControl.Consolidation:
                StepManager.instance.Consolidation();
                break;
            case StepControl.Practice:
                StepManager.instance.PracticeStep();
                break;
            case StepControl.Production:
                StepManager.instance.ProductionStep();
                break;
            default: break;
        }
    }

    // 读取xml对话
    void StepReadXML()
    {
        switch (StepManager.instance.stepControl)
        {
            case StepControl.Introduction:
                IntroductionStep();
                break;
            case StepControl.Presentation:
                PresentationStep();
                break;
            case StepControl.Consolidation:
                ConsolidationStep();
                break;
            case StepControl.Practice:
                PracticeStep();
                break;
            case StepControl.Production:
                ProductionStep();
                break;
            default: break;
        }
    }

    void IntroductionStep()
    {
        ReadXML("/Dialogues/Introduction");
    }

    void PresentationStep()
    {
        ReadXML("/Dialogues/Presentation");
    }

    void ConsolidationStep()
    {
        ReadXML("/Dialogues/Consolidation");
    }

    void PracticeStep()
    {
        ReadXML("/Dialogues/Practice");
    }

    void ProductionStep()
    {
        ReadXML("/Dialogues/Production");
    }

    void ReadXML(string path)
    {
        StartCoroutine(loadXML(path));
    }

    private IEnumerator loadXML(string path)
    {
        // "/Dialogues/Practice" becomes StreamingAssets + "/Dialogues/Practice.xml".
        string url = Application.streamingAssetsPath + path + ".xml";
        WWW www = new WWW(url);
        yield return www;
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, the parser does not fetch external DTDs or entities.
        xmlDoc.XmlResolver = null;
        dialogues_list = new List<string>();
        xmlDoc.LoadXml(www.text);
        // The root must be an element named dialogues, or SelectSingleNode yields null and this
        // throws. Every child is cast to XmlElement.
        foreach (XmlElement elements in xmlDoc.SelectSingleNode("dialogues").ChildNodes)
        {
            // Each child must have at least six child nodes; they are joined in order with
            // FieldSeparator into one entry.
            dialogues_list.Add(elements.ChildNodes.Item(0).InnerText + FieldSeparator + elements.ChildNodes.Item(1).InnerText + FieldSeparator + elements.ChildNodes.Item(2).InnerText + FieldSeparator + elements.ChildNodes.Item(3).InnerText + FieldSeparator + elements.ChildNodes.Item(4).InnerText + FieldSeparator + elements.ChildNodes.Item(5).InnerText);
        }
        www.Dispose();
        // The count is set before showing entry 0, so the bounds checks in Step and NextStep use
        // the new file.
        dialogue_count = dialogues_list.Count;
        dialogues_handle(0);
        Global.step = 0;
    }
}
