/*
 * Shows the lesson slide, prompt or on-screen text for the current Global.step. Each
 * IntroductionStep call reads the step afresh, so a step that changes nothing keeps whatever the
 * previous step displayed. Awake publishes the component as a static instance for other scripts to
 * reach. The screen object starts hidden and is shown from steps 5 and 8–10 onward.
 */
using System.Collections.Generic;
using UnityEngine;
using GARRODEX.EventMechanism;

public class Introduction : MonoEvent
{
    public List<Transform> students = new List<Transform>();

    public static Introduction instance;
    public SpriteRenderer ppt;
    public GameObject screen;
    public TextMesh worldText;

    void Awake()
    {
        // Set in Awake so it exists before any Start runs; a second instance in a scene would
        // replace it.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Hidden until the steps that switch it on.
        screen.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void IntroductionStep()
    {
        switch (Global.step)
        {
            case 0:
                // Resources.Load returns null when no sprite exists at the path, which would leave
                // the slide renderer empty.
                ppt.sprite = Resources.Load<Sprite>("PPT/01/幻灯片1");

                // Raises the prompt bar event through MonoEvent's Dispatch with the text and 3f.
                Dispatch(PromptBar_EC.Active, new PromptBar_Msg("Lead -in", 3f));
                Debug.Log("0"); 
                break;
            case 1:
                ppt.sprite = Resources.Load<Sprite>("PPT/02/幻灯片2");

                Dispatch(PromptBar_EC.Active, new PromptBar_Msg("Lead students to finish the task ", 3f));
                Debug.Log("1");
                break;
            case 2:
                ppt.sprite = Resources.Load<Sprite>("PPT/02/幻灯片3");

                // Unlike steps 0 and 1, this goes straight to the HintPanel singleton rather than
                // through an event.
                GARVADEX.HintPanel.instance.HintPanelMsg("Ask one student to show the answer");
                Debug.Log("2");
                break;
            case 3:
                ppt.sprite = Resources.Load<Sprite>("PPT/02/幻灯片4");
                break;
            case 4:
                ppt.sprite = Resources.Load<Sprite>("PPT/02/幻灯片5");
                break;
            case 5:
                ppt.sprite = Resources.Load<Sprite>("PPT/02/幻灯片6");
                screen.SetActive(true);
                break;
            case 6:
                Debug.Log("6");
                break;
            case 7:
                Debug.Log("7");
                break;
            case 8:
                Debug.Log("8");
                screen.SetActive(true);
                worldText.text = "Alice";
                break;
            case 9:
                screen.SetActive(true);
                worldText.text = "Dance";
                break;
            case 10:
                screen.SetActive(true);
                worldText.text = "In the gym";
                break;
            case 11:
            // These steps change nothing, so the slide and text from the step before stay visible.
            case 13:
            case 15:
                break;
            case 12:
                // Only the text changes; it relies on the screen having been switched on in steps
                // 8–10.
                worldText.text = "Alice is dancing in the gym.";
                break;
            case 14:
                ppt.sprite = Resources.Load<Sprite>("PPT/03/幻灯片7");
                break;
            case 16:
                ppt.sprite = Resources.Load<Sprite>("PPT/03/幻灯片8");
                break;
            case 17:
                Debug.Log("17");
                break;
            case 18:
                ppt.sprite = Resources.Load<Sprite>("PPT/03/幻灯片9");
                break;
            case 19:
                ppt.sprite = Resources.Load<Sprite>("PPT/04/幻灯片10");
                Debug.Log("19");
                break;
            case 20:
                Debug.Log("20");
                break;
            case 21:
                ppt.sprite = Resources.Load<Sprite>("PPT/04/幻灯片11");
                break;
            case 22:
                Debug.Log("22");
                break;
            case 23:
                ppt.sprite = Resources.Load<Sprite>("PPT/04/幻灯片12");
                break;
            case 24:
                Debug.Log("24");
                ppt.sprite = Resources.Load<Sprite>("PPT/05/幻灯片13");
                break;
            case 25:
                Debug.Log("Change the sentence patterns according to the request. Then check the answers with your partner.");
                break;
            default:
                break;
        }
    }
}
