/*
 * Plays the cap1game1 scene and ends it in three ways: calling A_LetterChoose.die twice, pressing
 * close, and pressing close while a die load is under way. Results are checked on
 * MovieConfig.Current, on the playing AudioSources and on counts of printed log lines. Each test
 * builds its own Play.
 */
using System.Text.RegularExpressions;
using EduUtils.Interface;
using Scripts.Interface;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What every game ends through, played in the Game 1 scene.
    /// </summary>
    public class GameEndTests
    {
        private static int Count(string output, string line)
        {
            // Escaping makes brackets such as "[analytics]" match literally instead of as a regex
            // character class.
            return Regex.Matches(output, Regex.Escape(line)).Count;
        }

        [Fact]
        public void DieMakesTheOutroStopsAllSoundsAndLoadsVideoOnce()
        {
            using var play = new Play("cap1game1");
            // Hovering shape1 starts a sound, so the test can show that die stops it.
            play.Do("hover shape1");
            Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying);

            var game = Object.FindObjectOfType<A_LetterChoose>();
            game.die(DIE_STATUS.GOOD);
            Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying);
            // The config is kept so the second die can be shown to leave this same instance in
            // place.
            MovieConfig outro = MovieConfig.Current;
            Assert.Equal("c1o1g.mp4", outro.movie);
            Assert.Equal("Interface", outro.targetScene);
            Assert.Equal("cap1game1", outro.prevScene);
            Assert.Contains("[analytics] gameOver game=cap1game1, state=1", play.Output);

            // A second die, even with a different status, only prints the warning: no new outro,
            // no second gameOver and only one Video load.
            game.die(DIE_STATUS.BAD);
            Assert.Contains("Warning: Cannot call die more than 1 time!!!", play.Output);
            Assert.Same(outro, MovieConfig.Current);
            Assert.Equal(1, Count(play.Output, "[analytics] gameOver"));

            play.Do("wait 0.1");
            Assert.Equal(1, Count(play.Output, "[scene] Video"));
            Assert.Contains("Playing video c1o1g.mp4", play.Output);
        }

        [Fact]
        public void CloseButtonGoesBackToTheMenuOnce()
        {
            using var play = new Play("cap1game1");
            // The 0.5 s wait lets the menu load finish; it must have loaded exactly once.
            play.Do("click close", "wait 0.5");
            Assert.Equal(1, Count(play.Output, "[scene] Interface"));
            Assert.Equal("Interface", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ClosePressWhileLoadingIsIgnored()
        {
            using var play = new Play("cap1game1");
            Object.FindObjectOfType<A_LetterChoose>().die(DIE_STATUS.BAD);
            // die has already started loading Video, so close is ignored and the BAD outro
            // c1o1b.mp4 plays.
            string output = play.Do("click close", "wait 0.1");
            Assert.Contains("[scene] Video", output);
            Assert.DoesNotContain("[scene] Interface", output);
            Assert.Contains("Playing video c1o1b.mp4", output);
        }
    }
}
