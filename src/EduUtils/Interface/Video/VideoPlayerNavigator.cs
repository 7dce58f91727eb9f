/*
 * Drives the Video scene from MovieConfig.Current. Start shows each button only if the config
 * allows it, wires its click to a navigation method, waits videoLength seconds, then treats the
 * video as finished. Every route ends in loadScene, which hands a scene name to the shared
 * Navigator. Continue, skip and the end of the wait go to targetScene; restart and back go to
 * prevScene. The methods are virtual, so a subclass can change where each choice leads.
 */
using System;
using System.Collections;
using EduUtils.Events;
using EduUtils.Interface.Navigation;
using UnityEngine;

namespace EduUtils.Interface.Video
{
    /// <summary>
    /// Runs the Video scene for MovieConfig.Current. No video can play here, so the video lasts
    /// videoLength seconds of game time, as set by the scene.
    /// </summary>
    public class VideoPlayerNavigator : MonoBehaviour
    {
        [SerializeField]
        GameObject continueButton;
        [SerializeField]
        GameObject restartButton;
        [SerializeField]
        GameObject skipButton;
        [SerializeField]
        GameObject backButton;
        [SerializeField]
        float videoLength;

        protected MovieConfig config;

        protected IEnumerator Start()
        {
            config = MovieConfig.Current;
            // With no config the buttons stay as the scene set them, and nothing ever navigates
            // away.
            if (config == null)
            {
                Debug.LogWarning("No video to play: no movie config was made.");
                yield break;
            }
            Debug.Log("Playing video " + config.movie);

            SetUpButton(continueButton, config.showContinue, doContinue);
            SetUpButton(restartButton, config.showRestart, doRestart);
            SetUpButton(skipButton, config.showSkip, doSkip);
            SetUpButton(backButton, config.showBack, goBack);

            // WaitForSeconds counts scaled game time, so a timeScale of 0 holds the scene here.
            yield return new WaitForSeconds(videoLength);
            videoDone();
        }

        void SetUpButton(GameObject button, bool shown, Action action)
        {
            if (button == null)
            {
                return;
            }
            button.SetActive(shown);
            // Hidden buttons are still subscribed; only CLICK events run the action, and other
            // mouse event types are ignored.
            button.GetOrAddComponent<MouseEventSystem>().MouseEvent += (target, type) =>
            {
                if (type == MouseEventType.CLICK)
                {
                    action();
                }
            };
        }

        public virtual void doContinue()
        {
            loadScene(config.targetScene);
        }

        public virtual void doRestart()
        {
            loadScene(config.prevScene);
        }

        public virtual void doSkip()
        {
            loadScene(config.targetScene);
        }

        public virtual void goBack()
        {
            loadScene(config.prevScene);
        }

        public virtual void loadScene(string levelName)
        {
            Navigator.getInstance().LoadLevel(levelName);
        }

        public virtual void videoDone()
        {
            loadScene(config.targetScene);
        }
    }
}
