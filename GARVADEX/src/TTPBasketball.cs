/*
 * Plays a four-line basketball dialogue. Answer01 stands both students, shows pptBasketball and
 * reveals the first line. Answer02 to Answer04 each play one clip through AudioLoadAndPlay and
 * reveal the next answer TextMesh, and Answer04 sits both students again 2.5 s later through
 * WaitTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TTPBasketball : MonoBehaviour
{
    public static TTPBasketball instance;
    public TextMesh answer01;
    public TextMesh answer02;
    public TextMesh answer03;
    public TextMesh answer04;
    public GameObject pptBasketball;
    public Animator animatorNv_01;
    public Animator animatorNv_02;
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        answer01.gameObject.SetActive(false);
        answer02.gameObject.SetActive(false);
        answer03.gameObject.SetActive(false);
        answer04.gameObject.SetActive(false);
        // pptBasketball starts hidden and is shown by Answer01; nothing in this class hides it
        // again.
        pptBasketball.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Answer01()
    {
        // SitDown is cleared before StandUp is set on each student, so neither animator holds both
        // bools true.
        animatorNv_01.SetBool("SitDown", false);
        animatorNv_01.SetBool("StandUp", true);
        animatorNv_02.SetBool("SitDown", false);
        animatorNv_02.SetBool("StandUp", true);
        
        pptBasketball.SetActive(true);        
        AudioLoadAndPlay.instance.ResLoad("1-6-Where are they");
        answer01.gameObject.SetActive(true);
    }
    public void Answer02()
    {
        AudioLoadAndPlay.instance.ResLoad("1-7-They are on the playground");
        answer02.gameObject.SetActive(true);
    }
    public void Answer03()
    {
        AudioLoadAndPlay.instance.ResLoad("1-14-What are you doing");
        answer03.gameObject.SetActive(true);
    }
    public void Answer04()
    {
        AudioLoadAndPlay.instance.ResLoad("1-9-They are playing basketball");
        answer04.gameObject.SetActive(true);
        StartCoroutine(WaitTime());
    }
    IEnumerator WaitTime()
    {
        // Waits 2.5 s from the start of the last clip before both students sit down.
        yield return new WaitForSeconds(2.5f);
        animatorNv_01.SetBool("SitDown", true);
        animatorNv_02.SetBool("SitDown", true);
        animatorNv_01.SetBool("StandUp", false);
        animatorNv_02.SetBool("StandUp", false);
    }
}
