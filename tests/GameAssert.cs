using EduUtils.GameUtil;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What the game tests check alike: the lives shown and the end in the Video scene.
    /// </summary>
    public static class GameAssert
    {
        public static int Lives()
        {
            return GameHost.Lives(Object.FindObjectOfType<LifeHUD>());
        }

        public static void EndsWithOutro(Play play, string movie)
        {
            play.Do("wait 0.1");
            Assert.Contains("[scene] Video", play.Output);
            Assert.Contains("Playing video " + movie, play.Output);
        }
    }
}
