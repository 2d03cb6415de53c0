using UnityEngine;
using UnityEngine.UI;
using GARRODEX.Scene;

/// <summary>
/// A classroom button in Main: choosing it records the classroom in Global.Class_Index (the
/// folder, e.g. "InClass1/", that the lesson saves its takes under) and loads that classroom's
/// scene through the loading screen.
/// </summary>
[RequireComponent(typeof(Button))]
public class ClassroomChoice : MonoBehaviour
{
    [SerializeField]
    private string classIndex = "InClass1/";
    [SerializeField]
    private string sceneName = "Course2";

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(Choose);
    }

    /// <summary>
    /// 选择课堂
    /// </summary>
    public void Choose()
    {
        Global.Class_Index = classIndex;
        SceneMgr.Instance.AsyncLoadScene(new LoadSceneMsg(sceneName));
    }
}
