/*
 * Runs a scripted lesson as a step counter that the end-recording button advances: each click
 * raises the counter and starts a coroutine whose switch runs that step. Steps show prompts
 * through PromptPanelCon, load slide textures and audio through LoadStreamingAssets, and play
 * student answers through StudentUpBtn, spacing them with fixed waits. Awake finds the scene
 * objects and sibling components by name, and Start hooks the button. The counter is the only
 * state carried from one click to the next, and values above 31 match no case and do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JieShuLuRuBtnCon : MonoBehaviour
{
    Button YuYinLuRu;
    Button JieShuLuRu;
    Button S1But;
    Button S2But;
    Button S3But;
    Button S4But;
    private Image LiuChengTu3;
    Image LiuChengTu4;
    private SpriteRenderer PPT;
    private AudioSource audioSource;
    private GameObject student1;
    private GameObject student2;
    private GameObject student3;
    private GameObject student4;
    PromptPanelCon promptPanelCon;
    LoadStreamingAssets loadStreamingAssets;
    StudentUpBtn studentUpBtn;
    /// <summary>
    /// Counts clicks on JieShuLuRu; it starts at 0, so the first click runs step 1.
    /// </summary>
    int YuYinEndindex;
    /// <summary>
    /// Assigned in the inspector and switched on only at step 31.
    /// </summary>
    public GameObject PingFenXiTong;
    /// <summary>
    /// GameObject.Find returns only active objects, so every named object here must exist and be
    /// active when Awake runs, or the GetComponent call fails on null; the names, Chinese ones
    /// included, must match the scene exactly.
    /// </summary>
    private void Awake()
    {
        S1But = GameObject.Find("S-1-But").GetComponent<Button>();
        S2But = GameObject.Find("S-2-But").GetComponent<Button>();
        S3But = GameObject.Find("S-3-But").GetComponent<Button>();
        S4But = GameObject.Find("S-4-But").GetComponent<Button>();
        YuYinLuRu = GameObject.Find("语音录入").GetComponent<Button>();
        JieShuLuRu = GameObject.Find("结束录音").GetComponent<Button>();
        LiuChengTu3 = GameObject.Find("Background_Consolidation").GetComponent<Image>();
        LiuChengTu4 = GameObject.Find("Background_Practice").GetComponent<Image>();
        PPT= GameObject.Find("PPT").GetComponent<SpriteRenderer>();
        audioSource = GameObject.Find("AudioSource").GetComponent<AudioSource>();

        student1 = GameObject.Find("XueSheng_Nv_01_短发");
        student2 = GameObject.Find("XueSheng_Nv_03_双小辫子02");
        student3 = GameObject.Find("XueSheng_Nv_02_双小辫子01");
        student4 = GameObject.Find("XueSheng_Nv_01 (1)");

        // These three components must sit on the same GameObject as this script.
        promptPanelCon = GetComponent<PromptPanelCon>();
        loadStreamingAssets = GetComponent<LoadStreamingAssets>();
        studentUpBtn = GetComponent<StudentUpBtn>();


    }
    private void Start()
    {
        // Added in Start, after Awake has found the button.
        JieShuLuRu.onClick.AddListener(() =>
        {
            // The increment comes before StartCoroutine so that the switch, which runs at once up
            // to the first yield, reads the new value. Each click starts its own coroutine and
            // nothing waits for an earlier one, so a click during a step's waits runs the next
            // step alongside it.
            YuYinEndindex++;
            StartCoroutine(OnClickYuYinEnd());
        });
    }

    /// <summary>
    /// Loads and answers are started as separate coroutines and are not awaited, so only the
    /// WaitForSeconds calls set the pacing between them.
    /// </summary>
    IEnumerator OnClickYuYinEnd()
    {
        print("结束录入" + YuYinEndindex);
        switch (YuYinEndindex)
        {
            case 1:
                promptPanelCon.PromptFun("系统提示", "Ask some students to show the answer");
                break;
            case 2:
                // Starts audio key 1, swaps the PPT sprite to Course3 after 12 s and to Course4 7
                // s later, then prompts 5 s after that, 24 s after the click in all.
                StartCoroutine(loadStreamingAssets.IEAudioLoad("1",audioSource));
                yield return new WaitForSeconds(12f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course3", PPT));
                yield return new WaitForSeconds(7f);
                StartCoroutine(loadStreamingAssets.loadTexture("Course4", PPT));
                yield return new WaitForSeconds(5f);
                promptPanelCon.PromptFun("系统提示", "Comment");
                break;
            case 3:
                StartCoroutine(loadStreamingAssets.loadTexture("Course7", PPT));
                promptPanelCon.PromptFun("系统提示", "Introduce the new expressions");
                break;
            case 4:
                StartCoroutine(loadStreamingAssets.IEAudioLoad("2", audioSource));
                yield return new WaitForSeconds(4f);
                promptPanelCon.PromptFun("系统提示", "Comment");
                break;
            case 5:
                promptPanelCon.PromptFun("系统提示", "Ask some students to show");
                break;
            // Reached once, since the counter only rises. Only the first student button is shown
            // here, and all four are wired. Each call passes the student, a key, a float, the
            // clicked button and the following button, with null after the fourth, so the buttons
            // form a chain from S1 to S4.
            case 6:
                S1But.gameObject.SetActive(true);
                S1But.onClick.AddListener(() =>
                {
                    StartCoroutine(studentUpBtn.S1ButFun(student1, "3", 5.5f, S1But, S2But));
                });
                S2But.onClick.AddListener(() =>
                {
                    StartCoroutine(studentUpBtn.S1ButFun(student2, "4", 3.5f, S2But, S3But));
                });
                S3But.onClick.AddListener(() =>
                {
                    StartCoroutine(studentUpBtn.S1ButFun(student3, "5", 5.5f, S3But, S4But));
                });
                S4But.onClick.AddListener(() =>
                {
                    StartCoroutine(studentUpBtn.S1ButFun(student4, "6", 6.5f, S4But, null));
                });
                break;
           
            // Students 1 and 2 alternate with waits of 10, 11, 8 and 8 s, 37 s in all, and only
            // the last call passes true.
            case 7:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 7f, "7", false));
                yield return new WaitForSeconds(10f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 5f, "8", false));
                yield return new WaitForSeconds(11f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 5f, "9", false));
                yield return new WaitForSeconds(8f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 5f, "10",true));
                yield return new WaitForSeconds(8f);
                break;
            case 8:

                promptPanelCon.PromptFun("系统提示", "Choose 3 students to answer the questions.");
                break;
            // Steps 9 to 11 each play one answer, from students 1, 2 and 3 in turn, one per click.
            case 9:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 3f, "11", true));

                break;
            case 10:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 3f, "12",true));

                break;
            case 11:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 3f, "13", true));
                break;
            case 12:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 3f, "14", false));
                yield return new WaitForSeconds(5f);
                // Shows the voice-input button again 5 s after the answer starts.
                YuYinLuRu.gameObject.SetActive(true);                
                break;
            case 13:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 3f, "15", false));
                yield return new WaitForSeconds(6f);
                promptPanelCon.PromptFun("系统提示", "Comment (Explain the sentence pattern)");
                break;
            case 14:
                promptPanelCon.PromptFun("系统提示", "Ask students to show their dialogues.");
                break;
            case 15:
                // Global.Class2SuiJi picks the pair. With 1 or 2, students 1 and 2 play keys 20 to
                // 25; with 3, students 3 and 4 play keys 26 to 31. Any other value plays nothing
                // and the step just ends. The two conditions cannot both hold.
                if (Global.Class2SuiJi==1||Global.Class2SuiJi==2)
                {
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 6f, "20", false));
                    yield return new WaitForSeconds(9f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 3f, "21", false));
                    yield return new WaitForSeconds(6f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 4f, "22", false));
                    yield return new WaitForSeconds(7f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 3f, "23", false));
                    yield return new WaitForSeconds(6f);

                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 5f, "24", false));
                    yield return new WaitForSeconds(8f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 3f, "25", true));
                    yield return new WaitForSeconds(6f);
                }

                if (Global.Class2SuiJi==3)
                {
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 5f, "26", false));
                    yield return new WaitForSeconds(8f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 4f, "27", false));
                    yield return new WaitForSeconds(7f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 4f, "28", false));
                    yield return new WaitForSeconds(7f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 4f, "29", false));
                    yield return new WaitForSeconds(9f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 5f, "30", false));
                    yield return new WaitForSeconds(10f);
                    StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 3f, "31", true));
                    yield return new WaitForSeconds(8f);
                }
                break;
            case 16:
                // Six clips, keys 38 to 43, start one after another at gaps of 7, 5, 4, 5, 6 and 4
                // s, so the prompt appears 31 s after the first clip.
                StartCoroutine(loadStreamingAssets.IEAudioLoad("38", audioSource));
                yield return new WaitForSeconds(7f);
                StartCoroutine(loadStreamingAssets.IEAudioLoad("39", audioSource));
                yield return new WaitForSeconds(5f);
                StartCoroutine(loadStreamingAssets.IEAudioLoad("40", audioSource));
                yield return new WaitForSeconds(4f);
                StartCoroutine(loadStreamingAssets.IEAudioLoad("41", audioSource));
                yield return new WaitForSeconds(5f);
                StartCoroutine(loadStreamingAssets.IEAudioLoad("42", audioSource));
                yield return new WaitForSeconds(6f);
                StartCoroutine(loadStreamingAssets.IEAudioLoad("43", audioSource));
                yield return new WaitForSeconds(4f);
                promptPanelCon.PromptFun("系统提示", "Comment");
                break;
            case 17:
                promptPanelCon.PromptFun("系统提示", "Ask some students to show the answers.");
                break;
            case 18:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 3f, "44", true));

                break;
            case 19:
                promptPanelCon.PromptFun("系统提示", "Ask some students to show the answers.");
                break;
            case 20:

                // Students 1 to 4 answer in order, and the step ends as soon as the fourth call
                // starts, without waiting for it.
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 4f, "47",false));
                yield return new WaitForSeconds(7f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 4f, "48",false));
                yield return new WaitForSeconds(7f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 7f, "49",false));
                yield return new WaitForSeconds(10f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student4, 3f, "50",true));
                break;
            case 21:
                promptPanelCon.PromptFun("系统提示", "Ask students to act out the dialogue on the platform");
                break;
            case 22:
                // Each wait here equals the float passed plus 3 s: for example, 10f is followed by
                // 13 s.
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 2f, "51", false));
                yield return new WaitForSeconds(5f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 6f, "52", false));
                yield return new WaitForSeconds(9f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 4f, "53", false));
                yield return new WaitForSeconds(7f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 10f, "54", false));
                yield return new WaitForSeconds(13f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 7f, "55", false));
                yield return new WaitForSeconds(10f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 4f, "56", false));
                yield return new WaitForSeconds(7f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 5f, "57", false));
                yield return new WaitForSeconds(8f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 3f, "58", true));
                break;
            case 23:
                promptPanelCon.PromptFun("系统提示", "Ask students to show the answers");
                break;
            case 24:
                StartCoroutine(loadStreamingAssets.loadTexture("Course20", PPT));
                // An alpha of 128/255, about 0.5, half-fades Background_Consolidation while
                // Background_Practice becomes fully opaque.
                LiuChengTu3.color = new Color(255, 255, 255, 128 / 255f);
                LiuChengTu4.color = new Color(255, 255, 255, 255 / 255f);
                promptPanelCon.PromptFun("系统提示", "Lead students to finish the task.");
                break;
            case 25:
                promptPanelCon.PromptFun("系统提示", "Ask students to show the answers.");
                break;
            case 26:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 4f, "61", false));
                yield return new WaitForSeconds(7f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 7f, "62", false));
                yield return new WaitForSeconds(10f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 11f, "63", true));
                break;
            case 27:
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 2f, "64", false));
                yield return new WaitForSeconds(5f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 4f, "65", false));
                yield return new WaitForSeconds(7f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 6f, "66", false));
                yield return new WaitForSeconds(9f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 7f, "67", false));
                yield return new WaitForSeconds(10f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 3f, "68", false));
                yield return new WaitForSeconds(6f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 5f, "69", false));
                yield return new WaitForSeconds(8f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 4f, "70", true));
                break;
            case 28:
                promptPanelCon.PromptFun("系统提示", "Ask students to show the answers.");
                break;
            case 29:

                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student1, 2f, "78",false));
                yield return new WaitForSeconds(5f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student2, 2f, "79",false));
                yield return new WaitForSeconds(5f);
                StartCoroutine(studentUpBtn.XueShengHuiDaWenTi(student3, 4f, "80", true));
                break;
            case 30:
                
                promptPanelCon.PromptFun("系统提示", "After class");

                break;
            case 31:
                // This is the last step with any effect; later clicks push the counter past 31,
                // where no case matches.
                PingFenXiTong.SetActive(true);
                break;
        }
    }
}
