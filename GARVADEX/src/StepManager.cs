/*
 * Runs the per-step actions of four lesson phases: PresentationStep, Consolidation, PracticeStep
 * and ProductionStep each switch on Global.step when called and do nothing for steps they do not
 * list. A case may load a slide image from StreamingAssets into ppt, play a named clip through
 * AudioLoadAndPlay, flip a student animator between its StandUp and SitDown bools, or swap scene
 * objects. Coroutines carry the delayed parts: loadTexture fetches slides, the WaitTime overloads
 * sit a student down or leave the library view, and WaitTimeAudio and WaitTimeSitDown delay one
 * clip and one sit-down. Global.step must hold the wanted step before each call.
 */
using System.Collections;
using UnityEngine;
using GARRODEX.EventMechanism;

public class StepManager : MonoEvent
{
    public StepControl stepControl;
    public static StepManager instance;
    public SpriteRenderer ppt;
    public Animator animatorNV_01;
    public Animator animatorNV_02;
    public Animator animatorNV_03;
    public Animator animatorNV_04;
    public Animator animatorNV_05;
    public Animator animatorNV_group;
    public GameObject JieTuShu;
    public GameObject Player;
    public GameObject cameraTuShu;
    public GameObject oneMin;
    public GameObject AfterClass;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
    }

    
    void Update()
    {
        
    }
    IEnumerator loadTexture(string path)
    {
        // For example, path "PPT/PPT9" becomes the StreamingAssets folder path followed by
        // /PPT/PPT9.png.
        string url = Application.streamingAssetsPath + "/" + path + ".png";
        WWW www = new WWW(url);
        yield return www;
        // On a failed load the error is only logged and ppt keeps its previous sprite.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else if (www.isDone)
        {
            // LoadImageIntoTexture resizes this 0 by 0 texture to the image's own dimensions.
            Texture2D t2d = new Texture2D(0, 0);
            www.LoadImageIntoTexture(t2d);
            // The sprite rect is fixed at 960 by 720 from the texture's lower-left corner with a
            // centered pivot, so slides need to be at least that size; a larger image is cropped
            // to that region.
            Sprite sprite = Sprite.Create(t2d, new Rect(0, 0, 960, 720), new Vector2(0.5f, 0.5f));
            ppt.sprite = sprite;
        }
    }
    public void PresentationStep()
    {
        switch (Global.step)
        {
            // Step 0 in each of the four phases loads that phase's opening slide; steps 3 to 6
            // here only play audio.
            case 0:
                StartCoroutine(loadTexture("PPT/PPT9"));
                break;
            case 3:
                AudioLoadAndPlay.instance.ResLoad("1-22-What are they doing");
                break;
            case 4:
                AudioLoadAndPlay.instance.ResLoad("1-23-They are looking for the books");
                break;
            case 5:
                AudioLoadAndPlay.instance.ResLoad("1-24-Where are they looking for the books");
                break;
            case 6:
                AudioLoadAndPlay.instance.ResLoad("1-25-They are looking for the books on the shelves");
                break;
            case 10:
                StartCoroutine(loadTexture("PPT/PPT10"));
                // Clearing SitDown before setting StandUp keeps the two bools from both being
                // true.
                animatorNV_02.SetBool("SitDown", false);
                animatorNV_02.SetBool("StandUp", true);
                // This case schedules no sit-down of its own, unlike step 16, which sits
                // animatorNV_01 after 6 s.
                AudioLoadAndPlay.instance.SetAnimator(animatorNV_02);
                AudioLoadAndPlay.instance.ResLoad("1-26");
                break;
            case 15:
                StartCoroutine(loadTexture("PPT/PPT12"));
                break;
            case 16:
                animatorNV_01.SetBool("SitDown", false);
                animatorNV_01.SetBool("StandUp", true);
                AudioLoadAndPlay.instance.ResLoad("1-27-FTT");
                StartCoroutine(WaitTime(animatorNV_01, 6f));
                break;
            case 19:
                StartCoroutine(loadTexture("PPT/PPT13"));                
                break;
            case 21:               
                // Step 21 switches to the library view: cameraTuShu and the group animator are
                // enabled while Player and JieTuShu are hidden; step 26 undoes exactly these four
                // toggles 3 s later.
                cameraTuShu.SetActive(true);
                Player.SetActive(false);
                animatorNV_group.gameObject.SetActive(true);
                JieTuShu.SetActive(false);
                AudioLoadAndPlay.instance.SetAnimator(animatorNV_group);
                AudioLoadAndPlay.instance.ResLoad("1-29-Excuse me, could I borrow a story book");
                break;
            case 22:
                AudioLoadAndPlay.instance.ResLoad("1-30-Of course.Here you are");
                // Talk is set here and never cleared in this class; the group object is
                // deactivated when step 26 ends.
                animatorNV_group.SetBool("Talk", true);
                break;
            case 23:
                AudioLoadAndPlay.instance.ResLoad("1-31-How long can I keep it");
                break;
            case 24:
                AudioLoadAndPlay.instance.ResLoad("1-32-One month. You must return it on time");
                break;
            case 25:
                AudioLoadAndPlay.instance.ResLoad("1-33-Sure, I will. Thank you");
                break;
            case 26:
                AudioLoadAndPlay.instance.ResLoad("1-34-You’re welcome");
                StartCoroutine(WaitTime());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shared sit-down used after standing a single student, with a delay picked per step: 6, 3.5,
    /// 5, 4 or 2.5 seconds.
    /// </summary>
    IEnumerator WaitTime(Animator animator, float time)
    {
        yield return new WaitForSeconds(time);
        animator.SetBool("StandUp", false);
        animator.SetBool("SitDown", true);
    }
    /// <summary>
    /// Reverses step 21's scene swap 3 s after the last library line, showing Player again.
    /// </summary>
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(3f);
        Player.SetActive(true);
        cameraTuShu.SetActive(false);
        JieTuShu.SetActive(true);
        animatorNV_group.gameObject.SetActive(false);
    }
    public void Consolidation()
    {
        // Steps 2 to 8 play a borrowing dialogue line by line with no animator changes; step 1
        // does nothing.
        switch (Global.step)
        {
            case 0:
                StartCoroutine(loadTexture("PPT/PPT14"));
                break;
            case 2:
                AudioLoadAndPlay.instance.ResLoad("1-35- Excuse me, may I borrow some English workbooks");
                break;
            case 3:
                AudioLoadAndPlay.instance.ResLoad("1-36-Of course. Many students are using them");
                break;
            case 4:
                AudioLoadAndPlay.instance.ResLoad("1-37-Here you are");
                break;
            case 5:
                AudioLoadAndPlay.instance.ResLoad("1-38-Great! How long can I keep them");
                break;
            case 6:
                AudioLoadAndPlay.instance.ResLoad("1-39-Two weeks. You must return them on time");
                break;
            case 7:
                AudioLoadAndPlay.instance.ResLoad("1-40-Sure, I will. Thank you");
                break;
            case 8:
                AudioLoadAndPlay.instance.ResLoad("1-41-You’re welcome");            
                break;
            default:
                break;
        }
    }
    public void PracticeStep()
    {
        switch (Global.step)
        {
            case 0:
                StartCoroutine(loadTexture("PPT/PPT15"));
                break;
            case 1:
                animatorNV_01.SetBool("SitDown", false);
                animatorNV_01.SetBool("StandUp", true);
                AudioLoadAndPlay.instance.ResLoad("1-42-It’s the Lost and Found");
                StartCoroutine(WaitTime(animatorNV_01,3.5f));
                break;
            case 3:              
                animatorNV_02.SetBool("SitDown", false);
                animatorNV_02.SetBool("StandUp", true);
                AudioLoadAndPlay.instance.ResLoad("1-43-Money, wallet, basketball, T-shir");
                StartCoroutine(WaitTime(animatorNV_02, 5));
                break;
            case 5:
                animatorNV_03.SetBool("StandUp", true);
                animatorNV_03.SetBool("SitDown", false);
                // Step 5 stands animatorNV_03 at once but starts its clip 1 s later through
                // WaitTimeAudio, then sits it at 4 s, 3 s after the clip began.
                StartCoroutine(WaitTimeAudio(1f));
                StartCoroutine(WaitTime(animatorNV_03,4f));
                break;
            case 6:                
                animatorNV_04.SetBool("SitDown", false);
                animatorNV_04.SetBool("StandUp", true);
                AudioLoadAndPlay.instance.ResLoad("1-45-What’s in it");
                StartCoroutine(WaitTime(animatorNV_04, 2.5f));               
                break;
            case 7:
                
                animatorNV_05.SetBool("SitDown", false);
                animatorNV_05.SetBool("StandUp", true);
                AudioLoadAndPlay.instance.ResLoad("1-46-How much money is in it");
                StartCoroutine(WaitTime(animatorNV_05, 2.5f));
                break;
            case 11:
                StartCoroutine(loadTexture("PPT/PPT16"));
                break;
            case 13:
                // Both bools on animatorNV_02 and animatorNV_04 are cleared before standing them,
                // so they start from a known state whatever earlier steps left; they stay up
                // through the lines of steps 14 to 19.
                animatorNV_04.SetBool("StandUp", false);
                animatorNV_02.SetBool("StandUp", false);
                animatorNV_04.SetBool("SitDown", false);
                animatorNV_02.SetBool("SitDown", false);
                animatorNV_02.SetBool("StandUp", true);
                animatorNV_04.SetBool("StandUp", true);
                AudioLoadAndPlay.instance.ResLoad("1-47-Can I help you");
                break;
            case 14:
                AudioLoadAndPlay.instance.ResLoad("1-48-I'm looking for my wallet");
                break;
            case 15:
                AudioLoadAndPlay.instance.ResLoad("1-49-Well, what color is it");
                break;
            case 16:
                AudioLoadAndPlay.instance.ResLoad("1-50-It's blue");
                break;
            case 17:
                AudioLoadAndPlay.instance.ResLoad("1-51- What's in it");
                break;
            case 18:
                AudioLoadAndPlay.instance.ResLoad("1-52-My family photo and some money");
                break;
            case 19:
                AudioLoadAndPlay.instance.ResLoad("1-53-Oh. Here is a wallet, but it isn't yours");
                break;
            case 20:
                AudioLoadAndPlay.instance.ResLoad("1-54-Thank you all the same");
                // Sits both dialogue students 2.5 s after the closing line starts.
                StartCoroutine(WaitTimeSitDown());
                break;
            default:
                break;
        }
    }

    IEnumerator WaitTimeAudio(float time)
    {
        yield return new WaitForSeconds(time);
        AudioLoadAndPlay.instance.ResLoad("1-44-What color is it");
    }

    IEnumerator WaitTimeSitDown()
    {
        yield return new WaitForSeconds(2.5f);
        animatorNV_04.SetBool("StandUp", false);
        animatorNV_02.SetBool("StandUp", false);
        animatorNV_04.SetBool("SitDown", true);
        animatorNV_02.SetBool("SitDown", true);
    }
    public void ProductionStep()
    {
        switch (Global.step)
        {
            case 0:
                StartCoroutine(loadTexture("PPT/PPT17"));
                break;
            case 2:                
                // oneMin and AfterClass are activated here, and this class never deactivates them.
                oneMin.SetActive(true);
                break;
            case 3:
                StartCoroutine(loadTexture("PPT/PPT18"));
                break;
            case 5:
                StartCoroutine(loadTexture("PPT/PPT19"));
                break;
            case 7:
                StartCoroutine(loadTexture("PPT/PPT20"));
                break;
            case 9:
                StartCoroutine(loadTexture("PPT/PPT21"));
                break;
            case 11:
                AfterClass.SetActive(true);
                break;
            default:
                break;
        }
    }
}
