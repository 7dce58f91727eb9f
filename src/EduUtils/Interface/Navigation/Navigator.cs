using EduUtils.Interface.Events;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EduUtils.Interface.Navigation
{
    /// <summary>
    /// Loads scenes: a navigation start for a movie opens "Video", one for the chapter opens
    /// "Interface".
    /// </summary>
    public class Navigator
    {
        static Navigator instance;

        AsyncOperation loading;

        public NavigationEventParams currentNavParam;

        Navigator()
        {
        }

        public static Navigator getInstance()
        {
            if (instance == null)
            {
                // Set before subscribing: the event system, if made now, asks for the navigator
                // in turn and must get this one.
                instance = new Navigator();
                NavigationEventSystem.getInstance().OnNavigationStart += instance.HandleNavigationStart;
            }
            return instance;
        }

        /// <summary>
        /// True from a LoadLevel call until that scene has loaded.
        /// </summary>
        public bool isLoading
        {
            get { return loading != null && !loading.isDone; }
        }

        public void LoadLevel(string levelName)
        {
            loading = SceneManager.LoadSceneAsync(levelName);
        }

        void HandleNavigationStart(NavigationEventParams navParams)
        {
            if (navParams.type != NavigationEventParams.EventType.START)
            {
                return;
            }
            currentNavParam = navParams;
            if (navParams.targetType == NavigationEventParams.NavigationTargetType.MOVIE)
            {
                LoadLevel("Video");
            }
            else
            {
                LoadLevel("Interface");
            }
        }
    }
}
