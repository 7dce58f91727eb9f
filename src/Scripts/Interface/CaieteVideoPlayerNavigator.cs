/*
 * Decides where the scene goes around a video, using config flags and the current ActionList
 * chapter. Continue always loads "Interface". Skip, back and video end branch on
 * useActionListForNavigation. Restart either steps the chapter back one action or loads prevScene.
 * Every scene change goes through loadScene, which uses the Navigator when a loading screen is
 * configured and an async scene load otherwise.
 */
using EduUtils.Interface.Events;
using EduUtils.Interface.InterfacePlayList;
using EduUtils.Interface.Navigation;
using EduUtils.Interface.Video;
using UnityEngine.SceneManagement;

namespace Scripts.Interface
{
    class CaieteVideoPlayerNavigator : VideoPlayerNavigator
    {
        public override void doContinue()
        {
            loadScene("Interface");
        }

        public override void doRestart()
        {
            if (string.IsNullOrEmpty(config.prevScene))
            {
                // Moves back one index before processing, e.g. index 3 becomes 2, so the previous
                // action runs again.
                ActionList.currentChapter.currentIndex--;
                ActionList.currentChapter.ProccessAction(false);
            }
            else
            {
                Navigator.getInstance().LoadLevel(config.prevScene);
            }
           
        }

        public override void doSkip()
        {
            if (!config.useActionListForNavigation)
            {
                Navigator.getInstance().LoadLevel(config.targetScene);
            }
            else
            {
                ActionList.currentChapter.ProccessAction(true);
            }
          
        }

        public override void goBack()
        {
            if (!config.useActionListForNavigation)
            {
                // Without the action list, back sends a START navigation event for the CAPITOL
                // target instead of loading prevScene.
                NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(new NavigationEventParams(NavigationEventParams.EventType.START, NavigationEventParams.NavigationTargetType.CAPITOL, ""));
            }
            else
            {
                this.loadScene(config.prevScene);
            }
            
        }

        public override void loadScene(string levelName)
        {
            if (config.useLoadingScreen)
            {
                // The target type is set before LoadLevel so the Navigator sees CAPITOL for this
                // load.
                Navigator.getInstance().currentNavParam.targetType = NavigationEventParams.NavigationTargetType.CAPITOL;
                Navigator.getInstance().LoadLevel(levelName);
            }
            else
            {
                SceneManager.LoadSceneAsync(levelName);
            }
        }

        public override void videoDone()
        {
            if (!config.useActionListForNavigation)
            {
                loadScene(config.targetScene);
            }
            else if(ActionList.currentChapter == null || ActionList.currentChapter.CurrentAction.type != GenericAction.ActionType.PAUSE_BLUR || ActionList.currentChapter.CurrentAction.subType == ActionSubType.NONE_BLOCKING_OUTRO)
            {
                if (ActionList.currentChapter != null)
                {
                    ActionList.currentChapter.ProccessAction(true);
                }
                else
                {
                    loadScene(config.targetScene);
                }
               
            }
        }
    }
}
