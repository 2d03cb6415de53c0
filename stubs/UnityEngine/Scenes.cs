// Stand-in for the Unity engine: UnityEngine.SceneManagement (a table of scene builders filled by the host).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene.
    /// </summary>
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// The scene's name.
        /// </summary>
        public string name { get; }
    }

    /// <summary>
    /// Loads scenes by running the builder the host registered under their name.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> table = new Dictionary<string, Action>();
        private static readonly List<string> loaded = new List<string>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> loading = new List<KeyValuePair<string, AsyncOperation>>();
        private static string pending;

        /// <summary>
        /// Host-facing: the builder that creates the named scene's objects.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            table[name] = build;
        }

        /// <summary>
        /// Loads the scene at the end of the current (or next) frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        /// <summary>
        /// Loads the scene over a few frames: progress rises to 0.9, and the load happens once
        /// allowSceneActivation is true.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            loading.Add(new KeyValuePair<string, AsyncOperation>(sceneName, operation));
            return operation;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(loaded.FirstOrDefault() ?? string.Empty);
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene(loaded[index]);
        }

        /// <summary>
        /// Advances asynchronous loads and performs the pending load; true when a scene was loaded.
        /// </summary>
        internal static bool Process()
        {
            bool any = false;
            foreach (KeyValuePair<string, AsyncOperation> load in loading.ToList())
            {
                AsyncOperation operation = load.Value;
                // Activation takes effect a frame after it is allowed, as the scene integrates.
                bool activate = operation.progressValue >= 0.9f && operation.allowSceneActivation && operation.activating;
                operation.activating = operation.allowSceneActivation;
                operation.progressValue = Math.Min(0.9f, operation.progressValue + 0.3f);
                if (activate)
                {
                    loading.Remove(load);
                    any |= Load(load.Key);
                    operation.done = true;
                }
            }
            if (pending != null)
            {
                string name = pending;
                pending = null;
                any |= Load(name);
            }
            return any;
        }

        private static bool Load(string name)
        {
            if (!table.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return false;
            }
            foreach (GameObject go in EngineHost.objects.ToList())
            {
                if (go.transformT.parentT == null && !go.dontDestroy)
                {
                    EngineHost.DestroyNow(go);
                }
            }
            loaded.Clear();
            loaded.Add(name);
            build();
            return true;
        }

        internal static void Clear()
        {
            loaded.Clear();
            loading.Clear();
            pending = null;
        }
    }
}
