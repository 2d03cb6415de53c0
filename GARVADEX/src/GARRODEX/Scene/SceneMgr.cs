using UnityEngine.SceneManagement;

namespace GARRODEX.Scene
{
    /// <summary>
    /// Loads scenes through the loading scene: it keeps the requested message, which the loading
    /// scene's AsyncLoadScene reads to load the target.
    /// </summary>
    public class SceneMgr
    {
        private const string LoadingSceneName = "Loading";

        private static SceneMgr instance;

        /// <summary>
        /// The one manager, created on first use.
        /// </summary>
        public static SceneMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SceneMgr();
                }
                return instance;
            }
        }

        /// <summary>
        /// The last requested load; null until something is requested.
        /// </summary>
        public LoadSceneMsg Msg { get; private set; }

        /// <summary>
        /// Keeps the message and switches to the loading scene, which then loads msg.SceneName.
        /// </summary>
        public void AsyncLoadScene(LoadSceneMsg msg)
        {
            Msg = msg;
            SceneManager.LoadScene(LoadingSceneName);
        }
    }
}
