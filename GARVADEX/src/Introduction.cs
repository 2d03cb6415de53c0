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

    public void IntroductionStep()
    {
        switch (Global.step)
        {
            case 0:
                Object obj = Resources.Load("PPT/01/幻灯片1", typeof(Sprite));           
                ppt.sprite = (Sprite)obj;

                Dispatch(PromptBar_EC.Active, new PromptBar_Msg("Lead -in", 3f));
                Debug.Log("0"); 
                break;
            case 1:
                Object obj1 = Resources.Load("PPT/02/幻灯片2", typeof(Sprite));
                ppt.sprite = (Sprite)obj1;

                Dispatch(PromptBar_EC.Active, new PromptBar_Msg("Lead students to finish the task ", 3f));
                Debug.Log("1");
                break;
            case 2:
                Object obj2 = Resources.Load("PPT/02/幻灯片3", typeof(Sprite));
                ppt.sprite = (Sprite)obj2;

                GARVADEX.HintPanel.instance.HintPanelMsg("Ask one student to show the answer");
                Debug.Log("2");
                break;
            case 3:
                Object obj3 = Resources.Load("PPT/02/幻灯片4", typeof(Sprite));
                ppt.sprite = (Sprite)obj3;
                break;
            case 4:
                Object obj4 = Resources.Load("PPT/02/幻灯片5", typeof(Sprite));
                ppt.sprite = (Sprite)obj4;
                break;
            case 5:
                Object obj5 = Resources.Load("PPT/02/幻灯片6", typeof(Sprite));
                ppt.sprite = (Sprite)obj5;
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
            case 13:
            case 15:
                break;
            case 12:
                worldText.text = "Alice is dancing in the gym.";
                break;
            case 14:
                Object obj6 = Resources.Load("PPT/03/幻灯片7", typeof(Sprite));
                ppt.sprite = (Sprite)obj6;
                break;
            case 16:
                Object obj7 = Resources.Load("PPT/03/幻灯片8", typeof(Sprite));
                ppt.sprite = (Sprite)obj7;
                break;
            case 17:
                Debug.Log("17");
                break;
            case 18:
                Object obj8 = Resources.Load("PPT/03/幻灯片9", typeof(Sprite));
                ppt.sprite = (Sprite)obj8;
                break;
            case 19:
                Object obj9 = Resources.Load("PPT/04/幻灯片10", typeof(Sprite));
                ppt.sprite = (Sprite)obj9;
                Debug.Log("19");
                break;
            case 20:
                Debug.Log("20");
                break;
            case 21:
                Object obj10 = Resources.Load("PPT/04/幻灯片11", typeof(Sprite));
                ppt.sprite = (Sprite)obj10;
                break;
            case 22:
                Debug.Log("22");
                break;
            case 23:
                Object obj11 = Resources.Load("PPT/04/幻灯片12", typeof(Sprite));
                ppt.sprite = (Sprite)obj11;
                break;
            case 24:
                Debug.Log("24");
                Object obj12 = Resources.Load("PPT/05/幻灯片13", typeof(Sprite));
                ppt.sprite = (Sprite)obj12;
                break;
            case 25:
                Debug.Log("Change the sentence patterns according to the request. Then check the answers with your partner.");
                break;
            default:
                break;
        }
    }
}
