/*
 * Runs a scripted lesson one step per press of the prompt panel's Yes button. Awake finds the
 * scene's buttons, stage-chart images, slide renderer, audio source and student models by name,
 * and gets the sibling components it drives. Start hides the buttons, shows the first slide and
 * prompt, and hooks Yes to a counter. Each press raises BtnYesindex and starts OnClickBtnYes,
 * which switches on that count to swap the slide, open the next prompt, reveal the voice-entry
 * button, play clips or make students stand and answer in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QueRenAnNiuBtnCon : MonoBehaviour
{
    /// <summary>
    /// 界面上的按钮
    /// </summary>
    Button btnYes, btnNo, YuYinLuRu, JieShuLuRu;//弹框Yes按钮
    /// <summary>
    /// These are found in Awake and hidden in Start, and nothing in this class shows them again.
    /// </summary>
    Button S1But, S2But, S3But, S4But;//童话系列的按钮
    /// <summary>
    /// 流程图的按钮
    /// </summary>
    Image LiuChengTu1, LiuChengTu2, LiuChengTu3, LiuChengTu4, LiuChengTu5;
    /// <summary>
    /// Every slide reaches this renderer through loadStreamingAssets.loadTexture, and each new
    /// slide replaces the last only once its PNG has loaded.
    /// </summary>
    SpriteRenderer PPT;//界面的PPT
    /// <summary>
    /// 声音和模型
    /// </summary>
    AudioSource audioSource;//主界面控制音频

    /// <summary>
    /// These models are driven through studentUpBtn.XueShengHuiDaWenTi, so each one needs an
    /// Animator with StandUp and SitDown bool parameters.
    /// </summary>
    GameObject student1, student2, student3, student4;//4个学生模型

    /// <summary>
    /// 引用的脚本
    /// </summary>
    PromptPanelCon promptPanelCon;//弹框脚本
    /// <summary>
    /// These components must sit on the same GameObject as this one, because Awake gets them with
    /// GetComponent.
    /// </summary>
    LoadStreamingAssets loadStreamingAssets;//加载图片脚本
    StudentUpBtn studentUpBtn;//点击班级按钮使同学站立

    /// <summary>
    /// The counter starts at 0 and is raised before OnClickBtnYes runs, so the first press handles
    /// case 1. It is never reset.
    /// </summary>
    int BtnYesindex;//确认按钮按下的次数
    /// <summary>
    /// GameObject.Find returns only active objects, so everything looked up here must be active
    /// when the scene loads. That is why the buttons are hidden later in Start, after these
    /// lookups.
    /// </summary>
    private void Awake()
    {
        /// 引用弹框上的按钮 
        btnYes = GameObject.Find("弹框Yes").GetComponent<Button>();
        btnNo = GameObject.Find("弹框No").GetComponent<Button>();
        S1But = GameObject.Find("S-1-But").GetComponent<Button>();
        S2But = GameObject.Find("S-2-But").GetComponent<Button>();
        S3But = GameObject.Find("S-3-But").GetComponent<Button>();
        S4But = GameObject.Find("S-4-But").GetComponent<Button>();

        YuYinLuRu = GameObject.Find("语音录入").GetComponent<Button>();
        JieShuLuRu = GameObject.Find("结束录音").GetComponent<Button>();

        LiuChengTu1 = GameObject.Find("Background_Introduction").GetComponent<Image>();
        LiuChengTu2 = GameObject.Find("Background_Presentation").GetComponent<Image>();
        LiuChengTu3 = GameObject.Find("Background_Consolidation").GetComponent<Image>();
        LiuChengTu4 = GameObject.Find("Background_Practice").GetComponent<Image>();
        // The Production stage image is the first child of the toggle object, not an object found
        // by its own name.
        LiuChengTu5 = GameObject.Find("Toggle-Production_Production").transform.GetChild(0).GetComponent<Image>();

        PPT = GameObject.Find("PPT").GetComponent<SpriteRenderer>();
        //这是发出声音的物体
        audioSource = GameObject.Find("AudioSource").GetComponent<AudioSource>();

        // Students are found by exact object name. If a model is renamed, Find returns null and
        // the later Animator calls throw.
        student1 = GameObject.Find("XueSheng_Nv_01_短发");
        student2 = GameObject.Find("XueSheng_Nv_03_双小辫子02");
        student3 = GameObject.Find("XueSheng_Nv_02_双小辫子01");
        student4 = GameObject.Find("XueSheng_Nv_01 (1)");

        //引用的脚本
        promptPanelCon = GetComponent<PromptPanelCon>();
        loadStreamingAssets = GetComponent<LoadStreamingAssets>();
        studentUpBtn = GetComponent<StudentUpBtn>();
        //选择题
        Global.Class2SuiJi = Random.Range(1, 4);


    }
    private void Start()
    { //童话界面的按钮隐藏
        S1But.gameObject.SetActive(false);
        S2But.gameObject.SetActive(false);
        S3But.gameObject.SetActive(false);
        S4But.gameObject.SetActive(false);

        // This hides No and both recording buttons. Later steps reveal only YuYinLuRu.
        btnNo.gameObject.SetActive(false);
        YuYinLuRu.gameObject.SetActive(false);
        JieShuLuRu.gameObject.SetActive(false);
        //流程图
        LiuChengTu1.color = new Color(255, 255, 255, 255);

        // Course1 and the Lead-in prompt are the state before any press. The first Yes press
        // closes that prompt and moves on to case 1.
        StartCoroutine(loadStreamingAssets.loadTexture("Course1", PPT));

        //提示弹框
        promptPanelCon.PromptFun("系统提示", "Lead-in");

        // This listener is registered once. PromptPanelCon.PromptFun adds its own hiding listener
        // to the same button each time it opens, so one press both closes the prompt and advances
        // the lesson.
        btnYes.onClick.AddListener(() =>
        {
            BtnYesindex++;
            // Each press starts a new coroutine without waiting for the previous one. Pressing Yes
            // during a long step such as 20 or 24 runs the next step alongside it.
            StartCoroutine(OnClickBtnYes());
        });
        JieShuLuRu.onClick.AddListener(() =>
        {
            // This clears the clip on the AudioSource attached to this GameObject. Playback in
            // this class goes through the audioSource field found by name, which may be a
            // different object.
            transform.GetComponent<AudioSource>().clip = null;
        });
    }
    /// <summary>
    /// Counts 1 to 55 map to fixed lesson steps. A step either loads a slide and opens a prompt,
    /// reveals the voice-entry button, or plays recorded answers. A count above 55 matches no case,
    /// so the coroutine ends at once.
    /// </summary>
    IEnumerator OnClickBtnYes()
    {
        print("确认按钮" + BtnYesindex);
        switch (BtnYesindex)
        {
            case 1:
                // loadTexture runs as its own coroutine, so the prompt opens without waiting for
                // the image to arrive.
                StartCoroutine(loadStreamingAssets.loadTexture("Course2", PPT));

                promptPanelCon.PromptFun("系统提示", "Lead students to talk about some sports in daily life");
                break;
            // This step only reveals YuYinLuRu, and the lesson stays here until Yes is pressed
            // again.
            case 2:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 3:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 4:
                // Alpha 128/255, about 0.5, dims the finished Introduction stage, and alpha 1
                // lights Presentation. The 0.3 s wait then holds back the new slide and prompt.
                LiuChengTu1.color = new Color(255, 255, 255, 128f / 255f);
                LiuChengTu2.color = new Color(255, 255, 255, 1f);
                yield return new WaitForSeconds(0.3f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course5", PPT));
                promptPanelCon.PromptFun("系统提示", "Introduce the new words about sports");
                break;
            case 5:
                YuYinLuRu.gameObject.SetActive(true);
                // This listener loads Course6 on the first voice-entry press. It then removes
                // every listener on YuYinLuRu, itself included, so later presses of that button
                // load nothing.
                YuYinLuRu.onClick.AddListener(() =>
                {
                    StartCoroutine(loadStreamingAssets.loadTexture("Course6", PPT));
                    YuYinLuRu.onClick.RemoveAllListeners(); //移除所有点击事件
                });

                break;
            case 6:
                StartCoroutine(loadStreamingAssets.loadTexture("Course8", PPT));
                YuYinLuRu.gameObject.SetActive(true);
                break;

            // The slide load starts before the 0.3 s wait, the reverse of step 4, so the image can
            // appear before the prompt.
            case 7:
                StartCoroutine(loadStreamingAssets.loadTexture("Course9", PPT));
                yield return new WaitForSeconds(0.3f);
                promptPanelCon.PromptFun("系统提示", "Lead the student to practice the sentences");
                break;
            case 8:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 9:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            // The wait comes before both the slide load and the prompt, so the whole step is
            // delayed after the press.
            case 10:
                yield return new WaitForSeconds(0.3f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course10", PPT));

                promptPanelCon.PromptFun("系统提示", "Ask students to act out the dialogue on the platform");
                break;
            case 11:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 12:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course11", PPT));

                promptPanelCon.PromptFun("系统提示", "Lead students to learn the sentence: Do you … much?");
                break;
            case 13:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 14:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 15:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 16:
                YuYinLuRu.gameObject.SetActive(true);

                break;
            // The slide load starts first, and the 0.5 s wait delays only the prompt.
            case 17:
                StartCoroutine(loadStreamingAssets.loadTexture("Course12", PPT));
                yield return new WaitForSeconds(0.5f);
                promptPanelCon.PromptFun("系统提示", "Ask students to answer the questions and learn the sentences. ");

                break;

            case 18:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            // This opens a prompt without changing the slide, so Course12 from step 17 stays up.
            case 19:
                yield return new WaitForSeconds(0.5f);

                promptPanelCon.PromptFun("系统提示", "Ask students to read the dialogue together. ");
                break;

            case 20:
                // Clips 16 to 19 play in turn on the same AudioSource, and each load replaces the
                // clip before playing it. The waits of 7, 4, 6 and 7 s add up to 24 s before the
                // Comment prompt opens.
                StartCoroutine(loadStreamingAssets.IEAudioLoad("16", audioSource));
                yield return new WaitForSeconds(7f);
                StartCoroutine(loadStreamingAssets.IEAudioLoad("17", audioSource));
                yield return new WaitForSeconds(4f);
                StartCoroutine(loadStreamingAssets.IEAudioLoad("18", audioSource));
                yield return new WaitForSeconds(6f);
                StartCoroutine(loadStreamingAssets.IEAudioLoad("19", audioSource));
                yield return new WaitForSeconds(7f);
                promptPanelCon.PromptFun("系统提示", "Comment");

                break;
            case 21:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course13", PPT));
                promptPanelCon.PromptFun("系统提示", "Ask students to make a dialogue with partner.");
                break;

            case 22:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 23:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            // Awake set Global.Class2SuiJi with Random.Range(1, 4). The int form of that call
            // excludes the upper bound, so the value is 1, 2 or 3. Value 1 plays clips 26 to 31,
            // and 2 or 3 plays clips 32 to 37, so the second set comes up two times in three.
            case 24:
                if (Global.Class2SuiJi == 1)
                {
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 5f, "26", false));
                    // XueShengHuiDaWenTi spends 1 s standing, then the answer time, then 2 s
                    // sitting. A 5 s answer therefore takes 8 s, so student3 is seated before
                    // student4 rises.
                    yield return new WaitForSeconds(8f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 4f, "27", false));
                    yield return new WaitForSeconds(7f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 4f, "28", false));
                    yield return new WaitForSeconds(7f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 4f, "29", false));
                    yield return new WaitForSeconds(7f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 5f, "30", false));
                    yield return new WaitForSeconds(8f);
                    // Only the last answer passes true, which makes XueShengHuiDaWenTi open the
                    // Comment prompt once that student sits down.
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 3f, "31", true));
                    yield return new WaitForSeconds(6f);

                }

                // This is checked only after the first block has finished its 43 s of waits
                // (8+7+7+7+8+6), when the value is 1.
                if (Global.Class2SuiJi == 2 || Global.Class2SuiJi == 3)
                {
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 5f, "32", false));
                    yield return new WaitForSeconds(8f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 4f, "33", false));
                    yield return new WaitForSeconds(7f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 4f, "34", false));
                    yield return new WaitForSeconds(7f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 3f, "35", false));
                    yield return new WaitForSeconds(6f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 4f, "36", false));
                    yield return new WaitForSeconds(7f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 3f, "37", true));
                    yield return new WaitForSeconds(6f);

                }

                break;

            case 25:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course14", PPT));
                promptPanelCon.PromptFun("系统提示", "Ask students to practice together.");
                break;

            case 26:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 27:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course15", PPT));
                promptPanelCon.PromptFun("系统提示", "Ask students to listen and answer the questions.");


                break;
            case 28:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 29:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 30:
                // Steps 30 and 31 each stand one student for a single answer and pass true, so
                // each step ends with its own Comment prompt.
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 5f, "45", true));
                break;
            case 31:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 5f, "46", true));
                break;

            case 32:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course16", PPT));
                promptPanelCon.PromptFun("系统提示", "Ask students to watch the video and match T or F.");
                break;
            case 33:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 34:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 35:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course17", PPT));

                LiuChengTu2.color = new Color(255, 255, 255, 128f / 255f);
                LiuChengTu3.color = new Color(255, 255, 255, 1f);
                promptPanelCon.PromptFun("系统提示", "Ask students to practice the dialogue with the partner. ");
                break;
            case 36:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 37:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 38:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course18", PPT));
                promptPanelCon.PromptFun("系统提示", "Lead students to finish the task");
                break;
            case 39:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 40:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 5f, "59", false));
                // A 5 s answer plus 3 s of standing and sitting gives this 8 s wait. Then student2
                // answers and opens the Comment prompt.
                yield return new WaitForSeconds(8f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 4f, "60", true));
                break;

            case 41:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course19", PPT));
                promptPanelCon.PromptFun("系统提示", "Explain the key point");
                break;

            case 42:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 43:
                YuYinLuRu.gameObject.SetActive(true);
                break;


            case 44:

                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 45:

                yield return new WaitForSeconds(0.5f);
                // Dims Consolidation and lights Production. The stage chart moves forward only at
                // steps 4, 35 and 45.
                LiuChengTu3.color = new Color(255, 255, 255, 128f / 255f);
                LiuChengTu5.color = new Color(255, 255, 255, 1f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course21", PPT));

                promptPanelCon.PromptFun("系统提示", "Lead students to finish the task");
                break;
            case 46:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 47:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 3f, "71", false));
                // Each wait is the answer time plus 3 s, so the two students take turns without
                // overlapping.
                yield return new WaitForSeconds(6);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 3f, "72", false));
                yield return new WaitForSeconds(6);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 4f, "73", false));
                yield return new WaitForSeconds(7);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 4f, "74", false));
                yield return new WaitForSeconds(7);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 3f, "75", false));
                yield return new WaitForSeconds(6);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 4f, "76", false));
                yield return new WaitForSeconds(7);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 3f, "77", true));
                break;

            case 48:

                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course22", PPT));
                promptPanelCon.PromptFun("系统提示", "Lead students to finish the task.");
                break;

            case 49:
                YuYinLuRu.gameObject.SetActive(true);
                break;

            case 50:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 51:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course23", PPT));
                promptPanelCon.PromptFun("系统提示", "Summary");

                break;
            case 52:
                YuYinLuRu.gameObject.SetActive(true);
                break;
            case 53:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course24", PPT));
                promptPanelCon.PromptFun("系统提示", "Assign the homework");
                break;

            case 54:
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course25", PPT));
                promptPanelCon.PromptFun("系统提示", "Say goodbye to the class ");

                break;
            // This is the last mapped step. Later presses still raise BtnYesindex but run no case.
            case 55:
                YuYinLuRu.gameObject.SetActive(true);
                break;
        }
    }

}
