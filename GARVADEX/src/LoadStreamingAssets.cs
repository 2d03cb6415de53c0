/*
 * Loads lesson slides and voice clips from the StreamingAssets folder as coroutines. loadTexture
 * reads a named PNG from PPT/PPTCourse2 and puts it on a SpriteRenderer. IEAudioLoad reads a named
 * WAV from Course2 and plays it at once on an AudioSource. On failure each one logs the error text
 * and leaves its target unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class LoadStreamingAssets : MonoBehaviour
{
    /// <summary>
    /// This is rebuilt on each read, so callers pass only the bare clip name, with no folder and no
    /// extension.
    /// </summary>
    private string sBGMusicPath => Application.streamingAssetsPath + "/Course2/"; //背景音乐路径
    /// <summary>
    /// 加载图片，这里需要串程参数
    /// </summary>
    /// <param name="_path">路径</param>
    /// <param name="_PPT">界面上的图片</param>
    /// <returns></returns>
    public IEnumerator loadTexture(string _path, SpriteRenderer _PPT)
    {
        string url = Application.streamingAssetsPath + "/PPT/PPTCourse2/" + _path + ".png";
        Debug.Log("PPT路径为：" + url);
        WWW www = new WWW(url);
        yield return www;
        //如果下载出错打印出来
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else if (www.isDone)
        {
            //开始加载
            Texture2D texture = new Texture2D(0, 0);
            //把图片转换为 2D 贴图赋值给 texture
            www.LoadImageIntoTexture(texture);
            //将 2D 贴片转换为 Sprite 类型
            Sprite pic_Sprite = Sprite.Create(texture, new Rect(0, 0, 960, 720), new Vector2(0.5f, 0.5f));
            // The sprite takes the fixed 960×720 rect from the texture's lower-left corner, with
            // its pivot in the middle, whatever size the PNG really is.
            _PPT.sprite = pic_Sprite;
        }
    }

    /// <summary>
    /// 下载音乐
    /// </summary>
    /// <param name="_url">文件名</param>
    /// <param name="_audioSource">播放音乐的物体</param>
    /// <returns></returns>
    public IEnumerator IEAudioLoad(string _url, AudioSource _audioSource)
    {

        Debug.Log("音乐路径为：" + sBGMusicPath + _url + ".wav");
        UnityWebRequest _unityWebRequest = UnityWebRequestMultimedia.GetAudioClip(sBGMusicPath + _url + ".wav", AudioType.WAV);
        yield return _unityWebRequest.SendWebRequest();
        if (_unityWebRequest.isHttpError || _unityWebRequest.isNetworkError)
        {
            Debug.Log(_unityWebRequest.error);
        }
        else
        {
            AudioClip _audioClip = DownloadHandlerAudioClip.GetContent(_unityWebRequest);
            _audioSource.clip = _audioClip;
            _audioSource.Play();
        }
        // This runs on both paths, so the request is released whether or not the clip played.
        _unityWebRequest.Dispose();
    }
}
