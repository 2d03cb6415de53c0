/*
 * Looks up and stores the PromptPanelCon on the object named Scripts during Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuYinBtnCon : MonoBehaviour
{
    PromptPanelCon promptPanelCon;
    private void Awake()
    {       
       
        promptPanelCon = GameObject.Find("Scripts").GetComponent<PromptPanelCon>();
    
    }
   
}
