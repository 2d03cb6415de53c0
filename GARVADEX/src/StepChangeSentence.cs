/*
 * Plays four question-and-answer turns for a sentence-changing exercise. Each Answer method stands
 * a student up, picks one of two recorded versions at random, starts its clip through
 * AudioLoadAndPlay and uses WaitTimeAnswer to write the matching sentence into an answer TextMesh
 * three seconds later. Answer01 and Answer02 hand the animator to AudioLoadAndPlay.SetAnimator,
 * while Answer03 and Answer04 sit their student back down themselves through WaitTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StepChangeSentence : MonoBehaviour
{
    public static StepChangeSentence instance;
    [SerializeField] public TextMesh answer01;
    [SerializeField] public TextMesh answer02;
    [SerializeField] public TextMesh answer03;
    [SerializeField] public TextMesh answer04;
    public List<Button> but = new List<Button> ();
    public Animator animatorNv_01;
    public Animator animatorNv_02;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Every button in but starts hidden, and this class never shows them again.
        for(int i = 0; i < but.Count; i++)
        {
            but[i].gameObject.SetActive(false);
        }
        answer01.gameObject.SetActive(false);
        answer02.gameObject.SetActive(false);
        answer03.gameObject.SetActive(false);
        answer04.gameObject.SetActive(false);
    }
    void Update()
    {
        
    }
    public void Answer01()
    {
        animatorNv_01.SetBool("StandUp", true);
        AudioLoadAndPlay.instance.SetAnimator(animatorNv_01);
        // Random.Range with int bounds excludes the maximum, so version is 1 or 2 and exactly one
        // branch runs.
        int version = Random.Range(1, 3);
        if (version == 1)
        {
            AudioLoadAndPlay.instance.ResLoad("1-14-What are you doing");
            StartCoroutine(WaitTimeAnswer(answer01, "What are you doing?",3f));
        }
        else if (version == 2)
        {
            AudioLoadAndPlay.instance.ResLoad("1-15-What am I doing");
            StartCoroutine(WaitTimeAnswer(answer01, "What am I doing?", 3f));
        }
           
        // answer01 is shown at once and keeps its existing text until WaitTimeAnswer writes the
        // chosen sentence 3 s later; in Answer02, answer02 stays hidden until its coroutine fires.
        answer01.gameObject.SetActive(true);
    }
    public void Answer02()
    {
        animatorNv_02.SetBool("StandUp", true);
        AudioLoadAndPlay.instance.SetAnimator(animatorNv_02);
        int version = Random.Range(1, 3);
        if (version == 1)
        {
            AudioLoadAndPlay.instance.ResLoad("1-16-Sorry");
            StartCoroutine(WaitTimeAnswer(answer02, "Sorry!", 3f));
        } 
        else if (version == 2)
        {
            AudioLoadAndPlay.instance.ResLoad("1-17-She is doing some cleaning in the room");
            StartCoroutine(WaitTimeAnswer(answer02, "She is doing some cleaning in the room.", 3f));
        }
    }
    public void Answer03()
    {
        // Answer03 and Answer04 reuse the first two students' animators, clearing SitDown first so
        // StandUp is the only bool set.
        animatorNv_01.SetBool("SitDown", false);
        animatorNv_01.SetBool("StandUp", true);
        int version = Random.Range(1, 3);
        if (version == 1)
        {
            AudioLoadAndPlay.instance.ResLoad("1-18-Where are they dancing");
            StartCoroutine(WaitTimeAnswer(answer03, "Where are they dancing?",  3f));
        }
        else if (version == 2)
        {
            AudioLoadAndPlay.instance.ResLoad("1-19-Where are they");
            StartCoroutine(WaitTimeAnswer(answer03, "Where are they?", 3f));
        }
        // Sits the student after 3 s, the same moment the answer text appears; Answer04 waits 4 s
        // instead.
        StartCoroutine(WaitTime(animatorNv_01,3f));
        
    }
    public void Answer04()
    {
        animatorNv_02.SetBool("SitDown", false);
        animatorNv_02.SetBool("StandUp", true);
        int version = Random.Range(1, 3);
        if (version == 1)
        {
            AudioLoadAndPlay.instance.ResLoad("1-20-What are they doing in the lab");
            StartCoroutine(WaitTimeAnswer(answer04, "What are they doing in the lab?", 3f));
        }
        else if (version == 2)
        {
            AudioLoadAndPlay.instance.ResLoad("1-21-What are they doing some cleaning in the lab");
            StartCoroutine(WaitTimeAnswer(answer04, "What are they doing some cleaning in the lab?", 3f));
        }
        StartCoroutine(WaitTime(animatorNv_02, 4f));
    }
    /// <summary>
    /// The text object is shown and its text set in the same frame, so the new sentence is what
    /// gets drawn.
    /// </summary>
    IEnumerator WaitTimeAnswer(TextMesh answer, string content, float time)
    {
        yield return new WaitForSeconds(time);
        answer.gameObject.SetActive(true);
        answer.text = content;

    }

    IEnumerator WaitTime(Animator animator, float time)
    {
        yield return new WaitForSeconds(time);
        animator.SetBool("StandUp", false);
        animator.SetBool("SitDown", true);
    }
}
