/*
 * Drives three student buttons for one answer step. Each click stands a student's animator up,
 * plays a named clip through AudioLoadAndPlay, reveals that student's answer text and starts
 * WaitTime, which sits the student down one second later. ZuChengJuZi4 reveals the combined
 * sentence and advances Dialogues to its next step. Start hides every button and answer, so none
 * of them shows until it is activated from outside this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GARRODEX;

public class Step12Answer : MonoBehaviour
{
    public static Step12Answer instance;
    [SerializeField]public Button student1;
    [SerializeField]public Button student2;
    [SerializeField]public Button student3;
    [SerializeField]TextMesh aliceAnswer;
    [SerializeField]TextMesh danceAnswer;
    [SerializeField]TextMesh gymAnswer;
    [SerializeField]TextMesh zuChengAnswer;
    [SerializeField]public GameObject stepGame;
    public Animator animatorNv_01;
    public Animator animatorNv_02;
    public Animator animatorNv_03;
    void Awake()
    {
        // Set in Awake, before any Start runs, so other scripts can call the handlers through it.
        instance = this;
    }

    void Start()
    {
        student1.gameObject.SetActive(false);
        student2.gameObject.SetActive(false);
        student3.gameObject.SetActive(false);
        aliceAnswer.gameObject.SetActive(false);
        danceAnswer.gameObject.SetActive(false);
        gymAnswer.gameObject.SetActive(false);
        zuChengAnswer.gameObject.SetActive(false);
        student1.onClick.AddListener(Student1);
        student2.onClick.AddListener(Student2);
        student3.onClick.AddListener(Student3);
    }
    void Update()
    {
    }

    public void Student1()
    {
        // SitDown is cleared first so the animator does not hold both bools true while standing.
        animatorNv_01.SetBool("SitDown", false);
        animatorNv_01.SetBool("StandUp", true);
        AudioLoadAndPlay.instance.ResLoad("1-3-Alice");
        StartCoroutine(WaitTime(animatorNv_01, 1f));
        aliceAnswer.gameObject.SetActive(true);
        Debug.Log("Alice");
    }

    public void Student2()
    {       
        animatorNv_02.SetBool("StandUp", true);
        AudioLoadAndPlay.instance.ResLoad("1-4-dance");
        danceAnswer.gameObject.SetActive(true);
        StartCoroutine(WaitTime(animatorNv_02, 1f));
        Debug.Log("dance ");
    }
    public void Student3()
    {
        animatorNv_03.SetBool("StandUp", true);
        AudioLoadAndPlay.instance.ResLoad("1-5-in the gym");
        StartCoroutine(WaitTime(animatorNv_03, 1f));
        gymAnswer.gameObject.SetActive(true);
        // Only Student3 hides its own button after use, so that answer cannot be replayed.
        student3.gameObject.SetActive(false);
        Debug.Log("in the gym");
    }
    public void ZuChengJuZi4()
    {
        zuChengAnswer.gameObject.SetActive(true);
        Dialogues.instance.NextStep();
        Debug.Log("缺少语音：    Alice is dancing in the gym.");
    }

    IEnumerator WaitTime(Animator animator, float time)
    {
        yield return new WaitForSeconds(time);
        // StandUp is cleared before SitDown is set; all three students use the same one-second
        // delay.
        animator.SetBool("StandUp", false);
        animator.SetBool("SitDown", true);
    }
}
