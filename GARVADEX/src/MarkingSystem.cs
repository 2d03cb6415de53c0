/*
 * Picks a score on Awake and shows it. Complete uploads that score unless Global.isZhuanJia is
 * true, then loads the Main scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GARRODEX.YuYin;
using GARRODEX.EventMechanism;
using UnityEngine.UI;
using GARRODEX.Net.Client;
using GARRODEX.Scene;

public class MarkingSystem : MonoBehaviour
{
    int score;
    public Text ZongFen;

    void Awake()
    {
        // The integer Range excludes its upper bound, so the score is 70 to 89.
        score = UnityEngine.Random.Range(70, 90);
        ZongFen.text = "完成实训！你当前总分为" + score.ToString() + "分";
    }

    public void Complete()
    {
        print(Global.isZhuanJia);
        if (Global.isZhuanJia==false)
        {
            print("上传");
            StartCoroutine(ScoreRequest());
        }                
        // The scene load starts right after the upload coroutine, without waiting for it.
        SceneMgr.Instance.AsyncLoadScene(new LoadSceneMsg("Main"));
    }

    //分数上传
    public IEnumerator ScoreRequest()
    {
        // Posted as a form; the unused fields are sent as empty strings and sceneIndex is fixed at
        // "2".
        WWWForm form = new WWWForm();
        form.AddField("userId", Global.userId);
        form.AddField("zipFile", "");
        form.AddField("recordNo", "");
        form.AddField("softCode", MyClassIP.VR_NAME);
        form.AddField("sysScore", score.ToString());
        form.AddField("keyScore", "");
        form.AddField("selfScore", "");
        form.AddField("sceneIndex", "2");
        WWW www = new WWW(MyClassIP.UrlPathFun() + "uploadRecordFile.html", form);

        // The response is only logged; a failed upload changes nothing else.
        yield return www;
        Debug.Log(www.error);
        Debug.Log(www.text);
    }
}
