namespace GARRODEX.Scene
{
    /// <summary>
    /// A request to load a scene through the loading scene.
    /// </summary>
    public class LoadSceneMsg
    {
        /// <summary>
        /// The scene to load.
        /// </summary>
        public string SceneName { get; private set; }

        /// <summary>
        /// The loading image shown meanwhile, Resources/LoadingImg/&lt;name&gt;; the scene's own name.
        /// </summary>
        public string LoadingImgName { get; private set; }

        /// <summary>
        /// A request for sceneName, shown with the loading image of the same name.
        /// </summary>
        public LoadSceneMsg(string sceneName)
        {
            SceneName = sceneName;
            LoadingImgName = sceneName;
        }
    }
}
