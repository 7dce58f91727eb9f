// Stand-in for Unity's engine: scene loading; the scenes are builders that the host registers by name, written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static Scene activeScene;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;

        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pendingScene = sceneName;
            // A second request before the load reuses the pending operation, and only the last
            // named scene loads; in Unity each call returns its own operation.
            pendingOperation = pendingOperation ?? new AsyncOperation();
            return pendingOperation;
        }

        public static void LoadNow(string sceneName)
        {
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            activeScene = new Scene { name = sceneName };
            Engine.LoadScene(sceneName, scenes[sceneName]);
            if (operation != null)
            {
                operation.isDone = true;
            }
        }

        internal static void ProcessPendingLoad()
        {
            if (pendingScene != null)
            {
                LoadNow(pendingScene);
            }
        }
    }
}
