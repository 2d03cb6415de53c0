using UnityEngine;
using GARRODEX.YuYin;

/// <summary>
/// 音频保存
/// </summary>
public class AudioTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Writes the clip to filepath as a WAV file through WavUtility.
    /// </summary>
    private void SaveAudio(AudioClip audioClip,string filepath)
    {
        WavUtility.SaveForWav(audioClip,filepath);
    }
}
