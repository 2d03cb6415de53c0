/*
 * Steps through a four-line newspaper dialogue: each Answer method plays one clip through
 * AudioLoadAndPlay and reveals the matching answer TextMesh. Answer01 stands both students up and
 * Answer04 sits them down 3.5 s later through WaitTime, so they stay standing between those calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StepNewspaper : MonoBehaviour
{
    public static StepNewspaper instance;
    public TextMesh answer01;
    public TextMesh answer02;
    public TextMesh answer03;
    public TextMesh answer04;
    public Animator animatorNv_01;
    public Animator animatorNv_02;

    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // All four lines start hidden, so each appears only when its Answer method runs.
        answer01.gameObject.SetActive(false);
        answer02.gameObject.SetActive(false);
        answer03.gameObject.SetActive(false);
        answer04.gameObject.SetActive(false);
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
        AudioLoadAndPlay.instance.ResLoad("1-10-Where is he");
        answer01.gameObject.SetActive(true);
    }
    public void Answer02()
    {
        AudioLoadAndPlay.instance.ResLoad("1-11-He is in the classroom");
        answer02.gameObject.SetActive(true);
    }
    public void Answer03()
    {
        AudioLoadAndPlay.instance.ResLoad("1-12-What is he doing");
        answer03.gameObject.SetActive(true);
    }
    public void Answer04()
    {
        AudioLoadAndPlay.instance.ResLoad("1-13-He is reading the newspaper");
        answer04.gameObject.SetActive(true);
        StartCoroutine(WaitTime());
    }

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(3.5f);
        // SitDown is set before StandUp is cleared; all four changes land in the same frame.
        animatorNv_01.SetBool("SitDown", true);
        animatorNv_02.SetBool("SitDown", true);
        animatorNv_01.SetBool("StandUp", false);
        animatorNv_02.SetBool("StandUp", false);
    }
}
