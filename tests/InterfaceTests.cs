/*
 * Drives the Interface menu and the Video scene through Play. The checks cover button load-in,
 * hover shine and sound, locked and unowned games, and video navigation. Several tests set static
 * state before building a Play: MovieConfig.Create prepares the movie that a fresh Video scene
 * reads, and ActionList.currentChapter and MainInterface.ownsGame change how scenes behave.
 * ownsGame is restored in a finally block so later tests start from an unowned menu.
 */
using System.Linq;
using EduUtils.Interface;
using EduUtils.Interface.InterfacePlayList;
using Scripts.Interface;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class InterfaceTests
    {
        private static GameObject Find(string name)
        {
            // Searches every Transform in the loaded scenes and returns the first one with the
            // name; First throws if none matches.
            return Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;
        }

        private static bool Shines(GameObject go)
        {
            // Passing true lets the shine effect be found on inactive children too; the result is
            // whether that component is enabled.
            return go.GetComponentInChildren<_2dxFX_Shiny_Reflect>(true).enabled;
        }

        [Fact]
        public void MenuButtonsAppearShineAndSoundOnceLoaded()
        {
            using var play = new Play("Interface");
            play.Do("wait 0.7");
            // At 0.7 s the buttons are still scaling in, so a hover then gives no enter sound; by
            // 3 s the scale has reached 1 within 3 decimals.
            Assert.InRange(Find("game1").transform.localScale.x, 0.01f, 0.99f);
            string whileLoading = play.Do("hover game1", "hover game3");
            Assert.Contains("[sound] load", play.Output);
            Assert.DoesNotContain("[sound] enter", whileLoading);
            play.Do("wait 3");
            Assert.Equal(1f, Find("game1").transform.localScale.x, 3);

            // Once loading is done, a hover plays enter and turns on the shine, and a click plays
            // click and then the game's intro video.
            Assert.Contains("[sound] enter", play.Do("hover game1"));
            Assert.True(Shines(Find("game1")));
            Assert.Contains("[sound] click", play.Do("click game1"));
            Assert.Contains("Playing video c1i1.mp4", play.Do("wait 0.1"));
        }

        [Fact]
        public void LockedGameButtonIsGreyAndSilent()
        {
            using var play = new Play("Interface");
            // game5 stays grey, unshining and silent even when hovered and clicked.
            string output = play.Do("wait 3", "hover game5", "click game5");
            Assert.NotNull(Find("game5").GetComponent<_2dxFX_GrayScale>());
            Assert.False(Shines(Find("game5")));
            Assert.DoesNotContain("[sound] enter", output);
        }

        [Fact]
        public void BottomButtonRisesOnHoverWhileSettingsAndContentsOnlyShine()
        {
            using var play = new Play("Interface");
            // parinti rises from -4.2 to -3.8 while hovered and sinks back when the hover moves
            // on. settings and cuprins shine on hover but stay at -4.2, and only the hovered
            // button shines.
            play.Do("wait 3", "hover parinti", "wait 0.5");
            Assert.Equal(-3.8f, Find("parinti").transform.localPosition.y, 3);
            Assert.True(Shines(Find("parinti")));

            play.Do("hover settings", "wait 0.5");
            Assert.Equal(-4.2f, Find("parinti").transform.localPosition.y, 3);
            Assert.False(Shines(Find("parinti")));
            Assert.True(Shines(Find("settings")));
            Assert.Equal(-4.2f, Find("settings").transform.localPosition.y, 3);

            play.Do("hover cuprins", "wait 0.5");
            Assert.True(Shines(Find("cuprins")));
            Assert.False(Shines(Find("settings")));
            Assert.Equal(-4.2f, Find("cuprins").transform.localPosition.y, 3);
        }

        [Fact]
        public void Game1VideoPlaysThenItsGameLoads()
        {
            using var play = new Play("Interface");
            string output = play.Do("wait 3", "click game1", "wait 6");
            Assert.Contains("[scene] Video", output);
            Assert.Contains("Playing video c1i1.mp4", output);
            // The first cap1 scene loaded after the video must be cap1game1; Trim drops any
            // carriage return left by splitting on "\n" alone.
            Assert.EndsWith("[scene] cap1game1", output.Split("\n").First(l => l.StartsWith("[scene] cap1")).Trim());
        }

        [Fact]
        public void IntroVideoSkipsAndGoesBackToTheMenu()
        {
            using var play = new Play("Interface");
            string output = play.Do("wait 3", "click intro", "wait 0.1");
            Assert.Contains("Playing video intro.mp4", output);
            Assert.Contains("[scene] Interface", play.Do("click skip"));
        }

        [Fact]
        public void VideoBackReturnsToTheMenuAndRestartLoadsThePreviousScene()
        {
            using var play = new Play("Interface");
            play.Do("wait 3", "click game1", "wait 0.1");
            Assert.Contains("[scene] Interface", play.Do("click back", "wait 0.1"));

            // The third string is the scene restart goes to, the same slot GameEndTests reads back
            // as prevScene. The config must exist before the Video scene loads.
            MovieConfig.Create("c1o1g.mp4", "Interface", "cap1game1", true, true, false, true, true, MovieConfig.MovieType.NORMAL);
            using var outro = new Play("Video");
            Assert.Contains("[scene] cap1game1", outro.Do("click restart", "wait 0.1"));
        }

        [Fact]
        public void VideoWithActionListNavigationButNoChapterLoadsItsTarget()
        {
            // With no current chapter, the Video scene still moves on to its target, Interface,
            // once 5.1 s have passed.
            ActionList.currentChapter = null;
            MovieConfig.Create("c1o1g.mp4", "Interface", "cap1game1", true, true, false, true, true, MovieConfig.MovieType.NORMAL, true);
            using var outro = new Play("Video");
            Assert.Contains("[scene] Interface", outro.Do("wait 5.1"));
        }

        [Fact]
        public void UnownedGamesShowTheBuyBoxAndOwnedOnesOpen()
        {
            using var play = new Play("Interface");
            // Without ownership, clicking game2 opens the buybox and starts no video or scene
            // load.
            string output = play.Do("wait 3", "click game2", "wait 1");
            Assert.True(Find("buybox").activeSelf);
            Assert.DoesNotContain("Playing video", output);
            Assert.DoesNotContain("[scene] Video", output);

            MainInterface.ownsGame = true;
            try
            {
                using var owned = new Play("Interface");
                // With ownsGame set, a fresh menu opens game14 straight into its video.
                Assert.Contains("Playing video c1i14.mp4", owned.Do("wait 3", "click game14", "wait 0.1"));
            }
            finally
            {
                MainInterface.ownsGame = false;
            }
        }
    }
}
