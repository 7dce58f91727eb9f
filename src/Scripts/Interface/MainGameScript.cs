/*
 * Ends a game once: it takes the game number from the scene name, stops all sounds, sends a
 * gameOver analytics event, configures the outcome movie and dispatches a navigation event that
 * targets the movie.
 */
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Interface.Events;
using EduUtils.Sound;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

namespace Scripts.Interface
{

    public class MainGameScript : MonoBehaviour
    {


        protected bool gameIsDead = false;

        public virtual void die(int state)
        {
            if (gameIsDead)
            {
                Debug.LogWarning("Cannot call die more than 1 time!!!");
                return;
            }
            gameIsDead = true;
            // E.g. scene "cap1game3": removing "cap" gives "1game3", and splitting on "game" gives
            // ["1","3"], so number is "3". A name without "game" makes index 1 throw.
            string number = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Replace("cap", "").Split(new string[] { "game" }, System.StringSplitOptions.None)[1];
          
            int gnumber = int.Parse(number);
            SoundManager.getInstance().StopAll();
           Analytics.CustomEvent("gameOver",new Dictionary<string, object>(){{"game",SceneManager.GetActiveScene().name},{"state",state}});
            // Chapter is fixed at 1, so game 3 yields "c1o3g" for DIE_STATUS.GOOD and "c1o3b" for
            // any other state.
            int cnumber = 1;
            string code = "c" + cnumber+"o" + gnumber;
            if (state == DIE_STATUS.GOOD)
                code += "g";
            else
                code += "b";
             string prevScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            // The movie file is the code plus ".mp4", with "Interface" as the next scene and the
            // current scene as previous.
            MovieConfig.Create(code + ".mp4", "Interface", prevScene, true, true, false, true, true, MovieConfig.MovieType.NORMAL, false);

            NavigationEventParams navParams = new NavigationEventParams(NavigationEventParams.EventType.START, NavigationEventParams.NavigationTargetType.MOVIE, "");
            NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(navParams);
        }
    }
}
