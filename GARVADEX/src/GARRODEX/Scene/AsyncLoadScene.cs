using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GARRODEX.Scene
{
    /// <summary>
    /// Base of the loading scene's script: loads the scene that SceneMgr was asked for, reporting
    /// its progress through SetSlider, and switches to it once the bar is full.
    /// </summary>
    public abstract class AsyncLoadScene : MonoBehaviour
    {
        /// <summary>
        /// How far the shown progress may rise per second.
        /// </summary>
        private const float RisePerSecond = 2f;

        /// <summary>
        /// Shows the progress, a fraction from 0 to 1.
        /// </summary>
        protected abstract void SetSlider(float value);

        /// <summary>
        /// Shows the loading image of the given name.
        /// </summary>
        protected abstract void SetLoadingImg(string loadingImgName);

        private IEnumerator Start()
        {
            LoadSceneMsg msg = SceneMgr.Instance.Msg;
            // Nothing requested: nothing to load.
            if (msg == null)
            {
                yield break;
            }
            SetLoadingImg(msg.LoadingImgName);
            AsyncOperation operation = SceneManager.LoadSceneAsync(msg.SceneName);
            operation.allowSceneActivation = false;
            float shown = 0;
            SetSlider(shown);
            while (shown < 1)
            {
                yield return null;
                // While activation is held Unity's progress stops at 0.9, which counts as loaded.
                float loaded = Mathf.Clamp(operation.progress / 0.9f, 0f, 1f);
                if (shown < loaded)
                {
                    shown = Mathf.Clamp(shown + Time.deltaTime * RisePerSecond, 0f, loaded);
                }
                SetSlider(shown);
            }
            operation.allowSceneActivation = true;
        }
    }
}
