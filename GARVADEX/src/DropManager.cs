/*
 * Runs a drag-and-drop matching exercise. On start it gathers the DropMe2 targets under this
 * object and every DragOption in the scene, keeps the drag sprites in index order, and saves the
 * first target's tint. Then it wires the check, reset and prompt buttons. A placed sprite lives in
 * a target's receivingImage.overrideSprite. canDrop refuses a sprite already shown on any target,
 * and Check compares each placed sprite's name with its target's parent name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DropManager : MonoBehaviour
{
    private List<DropMe2> list = new List<DropMe2>();
    List<DragOption> drags = new List<DragOption>();
    List<Sprite> spriteList = new List<Sprite>();
    public Transform ErrorPanel;
    public Transform ContentPanel;
    public RandomChild randomChild;
    public Button BtnCheck;
    public Button BtnNestCheck;
    public Button BenReset;
    public Button BenPrompt;

    public Animation OpenAnim;

    public Transform zhengQueDaAn;

    Color color = Color.gray;

    void Start()
    {
        
        foreach (DropMe2 item in GetComponentsInChildren<DropMe2>())
        {
            list.Add(item);
        }
        foreach (DragOption item in FindObjectsOfType<DragOption>()
            )
        {
            drags.Add(item);
        }

        foreach (DragOption item in drags.OrderBy(x=>x.index).ToArray())
        {
            Sprite sprite = item.thisImage.GetComponent<Image>().sprite;
            spriteList.Add(sprite);
        }
        // Needs at least one DropMe2 child; this colour is what Reset later restores on every
        // target.
        color = list[0].receivingImage.color;
        BtnCheck.onClick.AddListener(() => 
        {
            Check();         
        });
        BenReset.onClick.AddListener(ResetAll);
        BenPrompt.onClick.AddListener(Prompt);
    }
    public bool canDrop(Sprite sprite)
    {
        // With no targets the loop is skipped and any sprite may be dropped.
        if (list.Count > 0)
        {
            foreach (var item in list)
            {
                if (item.receivingImage.overrideSprite==sprite)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public bool Check()
    {
        Debug.Log(list.Count+" "+drags.Count);
        for (int i = 0; i < list.Count; i++)
        {
            // An empty target fails at once, so the error panel shows before any name comparison.
            if (list[i].receivingImage.overrideSprite == null)
            {
                ErrorPanel.gameObject.SetActive(true);
                return false;
            }
            Debug.Log(list[i].receivingImage.overrideSprite.name+"   "+spriteList[i]);
            Debug.Log(list[i].gameObject.name+ "        "+ list[i].transform.parent.name);
            // A target whose parent is named "Apple" passes only when the placed sprite is also
            // named "Apple"; the first mismatch stops the loop.
            if (list[i].receivingImage.overrideSprite.name != list[i].transform.parent.name)
            {
                ErrorPanel.gameObject.SetActive(true);
                return false;
            }
        }
        ContentPanel.gameObject.SetActive(true);
        return true;
    }

    public void ResetAll()
    {
        // Reshuffles the children first, then clears every target's sprite, colour and close
        // button.
        randomChild.Reset();  
        Reset();
    }

    private void Reset()
    {
        foreach (DropMe2 item in list)
        {
            item.receivingImage.overrideSprite = null;
            item.receivingImage.color = color;
            if (item.closeButton != null)
            {
                item.closeButton.gameObject.SetActive(false);
            }
        }
    }
    private void Prompt()
    {
        Debug.Log("提示按钮");
        // Reveals the correct answer and swaps the check button for BtnNestCheck, which gets no
        // listener here.
        zhengQueDaAn.gameObject.SetActive(true);
        BtnCheck.gameObject.SetActive(false);
        BtnNestCheck.gameObject.SetActive(true);
    }

    public void OAnim()
    {
        Debug.Log("正确11111");
    }
    public void OnRight()
    {
        Debug.Log("正确222");
    }
}
