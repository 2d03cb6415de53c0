/*
 * Plays one of two recorded answer takes for a seated character and reveals four answer labels one
 * by one in time with the audio. Start hides the panel and labels and sets the IdleSit animation.
 * RandomPPT2Answer picks a take, starts four delayed reveal coroutines, sets the StandUp animator
 * flag and passes the animator to AudioLoadAndPlay. ClosePPTAnswer hides only the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PPT2Answer : MonoBehaviour
{
    public static PPT2Answer instance;

    [SerializeField]
    private TextMesh watchAnswer;
    [SerializeField]
    private TextMesh shopAnswer;
    [SerializeField]
    private TextMesh makeAnswer;
    [SerializeField]
    private TextMesh beginAnswer;

    [SerializeField]
    private GameObject pptAnswer;
    public Animator animatorNV;


    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        animatorNV.Play("IdleSit");
        pptAnswer.SetActive(false);
        watchAnswer.gameObject.SetActive(false);
        shopAnswer.gameObject.SetActive(false);
        makeAnswer.gameObject.SetActive(false);
        beginAnswer.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    //NV随机发言
    public void RandomPPT2Answer()
    {
        // Closes the recording panel before the answer plays.
        SaveRecording.instance.CloseRecordingPanel();
        // With int arguments, Random.Range excludes the upper bound, so version is always 1 or 2.
        int version = UnityEngine.Random.Range(1, 3);

        if (version == 1)
        {
            AudioLoadAndPlay.instance.ResLoad("1-1-watchingshopingmakingbegining");
            // All four coroutines start together, so the delays are offsets from this call, not
            // gaps: the last label appears 18 seconds in.
            StartCoroutine(WaitTimeAn(watchAnswer, "watching", 2));
            StartCoroutine(WaitTimeAn(shopAnswer, "shoping", 8));
            StartCoroutine(WaitTimeAn(makeAnswer, "making", 13));
            StartCoroutine(WaitTimeAn(beginAnswer, "begining", 18));
            pptAnswer.SetActive(true);
        }
        else if (version == 2)
        {
            AudioLoadAndPlay.instance.ResLoad("1-2-watchingshoppingmakeingbeginning");
            StartCoroutine(WaitTimeAn(watchAnswer, "watching", 2));
            StartCoroutine(WaitTimeAn(shopAnswer, "shopping", 8));
            StartCoroutine(WaitTimeAn(makeAnswer, "makeing", 13));
            StartCoroutine(WaitTimeAn(beginAnswer, "beginning", 18));
            pptAnswer.SetActive(true);
        }
        animatorNV.SetBool("StandUp", true);
        AudioLoadAndPlay.instance.SetAnimator(animatorNV);
    }

    public void ClosePPTAnswer()
    {
        // Leaves the four label objects in whatever active state they have.
        pptAnswer.SetActive(false);
    }

    /// <summary>
    /// Shows the label before setting its text. A second RandomPPT2Answer call while these are
    /// pending starts a second set of reveals, and the later ones overwrite the text.
    /// </summary>
    IEnumerator WaitTimeAn(TextMesh answer, string content, float time)
    {
        yield return new WaitForSeconds(time);
        answer.gameObject.SetActive(true);
        answer.text = content;

    }
}
