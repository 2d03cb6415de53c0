/*
 * Drives the lesson scene from Global.step. Each IntroductionStep call first stops every running
 * coroutine, then either starts a slide load, toggles one of the stepText panels, or calls another
 * step singleton to show or hide answers. Slides are PNG files under StreamingAssets, loaded
 * asynchronously through WWW and turned into a sprite for the ppt renderer. Because of the stop at
 * the top, a slow load from an earlier step can never replace a newer slide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GARRODEX.EventMechanism;

public class IntroductionManager : MonoEvent
{
    public List<Transform> students = new List<Transform>();
    public List<GameObject> stepText = new List<GameObject>();

    /// <summary>
    /// Assigned in Awake so other scripts can reach the manager without a reference.
    /// </summary>
    public static IntroductionManager instance;
    public SpriteRenderer ppt;
    public GameObject screen;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        screen.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LeadIn()
    {

    }

    /// <summary>
    /// Loads a slide from StreamingAssets and puts it on the ppt renderer when it finishes.
    /// </summary>
    IEnumerator loadTexture(string path)
    {
        // "PPT/PPT1" becomes streamingAssetsPath + "/PPT/PPT1.png".
        string url = Application.streamingAssetsPath + "/" + path + ".png";
        WWW www = new WWW(url);
        yield return www;
        // On error the current slide is left unchanged.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else if (www.isDone)
        {
            // The 0×0 texture is resized by LoadImageIntoTexture to the decoded image.
            Texture2D texture2D = new Texture2D(0, 0);
            www.LoadImageIntoTexture(texture2D);
            // The rect is fixed at 960×720, so the image must be at least that size. The pivot is
            // centred.
            Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, 960, 720), new Vector2(0.5f, 0.5f));
            ppt.sprite = sprite;
        }
        // Runs on both branches, so the request is released even after an error.
        www.Dispose();
    }
    public void IntroductionStep()
    {
        // Cancels any slide load still pending from a previous step before this step acts.
        StopAllCoroutines();
        switch (Global.step)
        {
            case 0:
                StartCoroutine(loadTexture("PPT/PPT1"));
                break;
            case 1:
                // stepText needs at least five entries; indexes 0–4 are used as the lesson moves
                // through its stages.
                stepText[0].SetActive(true);
                break;
            case 3:
                StartCoroutine(loadTexture("PPT/PPT2"));
                break;
            case 4:
                StopAllCoroutines();
                break;               
            case 5:
                PPT2Answer.instance.RandomPPT2Answer();             
                break;
            case 6:
                PPT2Answer.instance.ClosePPTAnswer();
                break;
            case 7:
                StartCoroutine(loadTexture("PPT/PPT3_1"));
                break;
            case 12:
                stepText[0].SetActive(false);
                stepText[1].SetActive(true);
                // Steps 12–14 reveal student1, then student2, then student3, hiding the earlier
                // ones as they go.
                Step12Answer.instance.student1.gameObject.SetActive(true);
                break;
            case 13:
                Step12Answer.instance.student1.gameObject.SetActive(false);
                Step12Answer.instance.student2.gameObject.SetActive(true);
                break;
            case 14:
                Step12Answer.instance.student1.gameObject.SetActive(false);
                Step12Answer.instance.student2.gameObject.SetActive(false);
                Step12Answer.instance.student3.gameObject.SetActive(true);
                break;
            case 15:
                StartCoroutine(loadTexture("PPT/PPT3_2"));
                break;
            case 16:
                Step12Answer.instance.ZuChengJuZi4();
                break;
            case 17:
                StopAllCoroutines();
                break;
            case 19:            
                StartCoroutine(loadTexture("PPT/PPT4"));
                stepText[1].SetActive(false);
                stepText[2].SetActive(true);
                break;
            case 23:
                TTPBasketball.instance.Answer01();
                break;
            case 24:
                TTPBasketball.instance.Answer02();
                break;
            case 25:
                TTPBasketball.instance.Answer03();
                break;
            case 26:
                TTPBasketball.instance.Answer04();
                break;
            case 27:
                stepText[2].SetActive(false);
                stepText[3].SetActive(true);
                break;
            case 28:
                StartCoroutine(loadTexture("PPT/PPT5"));
                break;
            case 30:
                StopAllCoroutines();
                break;
            case 33:
                StepNewspaper.instance.Answer01();
                break;
            case 34:
                StepNewspaper.instance.Answer02();
                break;
            case 35:
                StepNewspaper.instance.Answer03();
                break;
            case 36:
                StepNewspaper.instance.Answer04();
                break;
            case 37:
                StopAllCoroutines();
                break;
            case 38:
                stepText[3].SetActive(false);
                stepText[4].SetActive(true);
                StartCoroutine(loadTexture("PPT/PPT6"));
                break;
            case 39:
                // Steps 39–46 work in pairs: an odd step shows button n and the next even step
                // hides it, for n from 0 to 3. StepChangeSentence.but therefore needs four
                // entries.
                StepChangeSentence.instance.but[0].gameObject.SetActive(true);
                break;
            case 40:
                StepChangeSentence.instance.but[0].gameObject.SetActive(false);                
                break;
            case 41:
                StepChangeSentence.instance.but[1].gameObject.SetActive(true);
                break;
            case 42:
                StepChangeSentence.instance.but[1].gameObject.SetActive(false);                
                break;
            case 43:
                StepChangeSentence.instance.but[2].gameObject.SetActive(true);
                break;
            case 44:
                StepChangeSentence.instance.but[2].gameObject.SetActive(false);               
                break;
            case 45:
                StepChangeSentence.instance.but[3].gameObject.SetActive(true);
                break;
            case 46:
                StepChangeSentence.instance.but[3].gameObject.SetActive(false);               
                break;
            case 47:
                stepText[4].SetActive(false);
                break;
            case 48:
                StopAllCoroutines();       
                break;
            default:
                break;
            
        }
    }

    /// <summary>
    /// Waits half a second, then advances the Dialogues singleton by one step.
    /// </summary>
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);
        Dialogues.instance.NextStep();
    }
}
