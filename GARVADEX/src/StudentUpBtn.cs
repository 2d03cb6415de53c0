using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StudentUpBtn : MonoBehaviour
{
    //发出声音的物体和声音转换成文本的文本框以及界面上的按钮
    AudioSource audioSource;//声音源
    PromptPanelCon promptPanelCon;//弹框脚本
    LoadStreamingAssets loadStreamingAssets;//加载声音的脚本

    private void Awake()
    {
        //声音源
        audioSource = GameObject.Find("AudioSource").GetComponent<AudioSource>();

        //弹框脚本
        promptPanelCon = GetComponent<PromptPanelCon>();
        //加载声音的脚本
        loadStreamingAssets = GetComponent<LoadStreamingAssets>();
    }

    /// <summary>
    /// Stands the student, plays the clip after 1 s, holds for _TingLiuShiJian seconds, then sits.
    /// When a second button is given, it is revealed, which chains to the next student. The first
    /// button's listeners are cleared at the end, so a later press does nothing.
    /// </summary>
    public IEnumerator S1ButFun(GameObject _student, string _Audio, float _TingLiuShiJian, Button _studentBtn, Button _studentBtn1)
    {
        _student.GetComponent<Animator>().SetBool("StandUp", true);
        yield return new WaitForSeconds(1f);
        StartCoroutine(loadStreamingAssets.IEAudioLoad(_Audio, audioSource)); //加载我们刚刚下载的声音
        yield return new WaitForSeconds(_TingLiuShiJian);
        _student.GetComponent<Animator>().SetBool("StandUp", false);
        _student.GetComponent<Animator>().SetBool("SitDown", true);
        // A null second button marks the last answer in the chain. In that case the prefer comment
        // prompt opens 2 s after sitting.
        if (_studentBtn1 != null)
        {
            _studentBtn1.gameObject.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(2f);
            promptPanelCon.PromptFun("系统提示", "Comment（Explain the usage of prefer）");
        }

        yield return new WaitForSeconds(2f);
        _student.GetComponent<Animator>().SetBool("SitDown", false);
        _studentBtn.onClick.RemoveAllListeners();//移除所有事件

    }
    /// <summary>
    /// Timeline: stand, then the clip starts 1 s later. The student stays up for _TingLiuShiJian
    /// seconds, then takes 2 s to sit. The total is the answer time plus 3 s, which callers use as
    /// their wait between students.
    /// </summary>
    public IEnumerator XueShengHuiDaWenTi(GameObject _student, float _TingLiuShiJian, string _YinYueMingCheng, bool _shiFouComment)
    {
        print(_student.name + "学生读取" + _YinYueMingCheng + "号语音，语音时长" + _TingLiuShiJian + "秒");

        _student.GetComponent<Animator>().SetBool("StandUp", true);
        yield return new WaitForSeconds(1f);
        StartCoroutine(loadStreamingAssets.IEAudioLoad(_YinYueMingCheng, audioSource));
        yield return new WaitForSeconds(_TingLiuShiJian);
        _student.GetComponent<Animator>().SetBool("StandUp", false);
        _student.GetComponent<Animator>().SetBool("SitDown", true);
        yield return new WaitForSeconds(2f);
        // SitDown is reset so the next StandUp on this Animator starts from a clean state.
        _student.GetComponent<Animator>().SetBool("SitDown", false);
        if (_shiFouComment == true)
        {
            promptPanelCon.PromptFun("系统提示", "Comment");
        }


    }


}
