/*
 * Builds the Video scene: a video player with a 5 s length and continue, restart, skip and back
 * buttons.
 */
using System;
using EduUtils.Interface.Video;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class VideoScene
    {
        [Scene("Video")]
        public static void Build()
        {
            MainCamera();
            // The type is looked up by assembly-qualified name at runtime; the cast needs it to
            // derive from VideoPlayerNavigator.
            Type navigator = Type.GetType("Scripts.Interface.CaieteVideoPlayerNavigator, Games");
            var player = (VideoPlayerNavigator)Obj("VideoPlayer").AddComponent(navigator);
            player.Set("videoLength", 5f)
                .Set("continueButton", Obj("continue", null, 6, -4).Clickable())
                .Set("restartButton", Obj("restart", null, 3, -4).Clickable())
                .Set("skipButton", Obj("skip", null, 6, 4).Clickable())
                .Set("backButton", Obj("back", null, -6, 4).Clickable());
        }
    }
}
