/*
 * Tests "cap1game8", where JarFruitManager holds the jar sequences and the crates. The asked jar
 * is the last active jar, and a crate is right when its CrateFruitIndex equals that jar's current
 * child index. FillLevel makes three right picks per level, and three levels win. The tests also
 * check that a jar is only shown after the one before it is filled, that crates are locked after a
 * wrong pick, and how patterns change.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game8Tests
    {
        /// <summary>
        /// These properties query the scene on each access, so they follow jars as they are
        /// activated.
        /// </summary>
        private static JarFruitManager Manager => Object.FindObjectOfType<JarFruitManager>();

        /// <summary>
        /// Showing the next jar makes it the asked jar.
        /// </summary>
        private static JarSequence AskedJar => Manager.jarSequences.Last(j => j.gameObject.activeSelf);

        private static string[] Crates(bool right)
        {
            // Returns the names of the crates that match (right = true) or do not match (right =
            // false) the asked jar.
            return Manager.crates.Where(c => (c.CrateFruitIndex == AskedJar.CurrentChildIndex) == right).Select(c => c.name).ToArray();
        }

        /// <summary>
        /// The current fruit index of every jar, inactive jars included.
        /// </summary>
        private static int[] Pattern => Manager.jarSequences.Select(j => j.CurrentChildIndex).ToArray();

        /// <summary>
        /// Fills every jar of the level with right picks and waits for the next pattern.
        /// </summary>
        private static string FillLevel(Play play)
        {
            string output = play.Do("click " + Crates(true)[0], "wait 1.2");
            output += play.Do("click " + Crates(true)[0], "wait 1.2");
            // Waits only 0.2 s after the third pick so the particle effect is still alive for the
            // check. The 5.5 s then lets the next pattern come in.
            output += play.Do("click " + Crates(true)[0], "wait 0.2");
            Assert.NotNull(Object.FindObjectOfType<ParticleSystemCleaner>());
            return output + play.Do("wait 5.5");
        }

        [Fact]
        public void FillingTheJarsOfEveryLevelWins()
        {
            using var play = new Play("cap1game8");
            play.Do("wait 2.5");
            string output = FillLevel(play) + FillLevel(play) + FillLevel(play);
            GameAssert.EndsWithOutro(play, "c1o8g.mp4");
        }

        [Fact]
        public void RightCrateFillsTheAskedJarAndShowsTheNextWhichWaitsTillThen()
        {
            using var play = new Play("cap1game8");
            play.Do("wait 2.5");
            // Jar 6 stays hidden until the first right pick. After that pick the asked jar's shown
            // fruit has disintegration 0, and its last child has 1.
            Assert.False(Manager.jarSequences[6].gameObject.activeSelf);
            JarSequence asked = AskedJar;
            Assert.Contains("[sound] pickup", play.Do("click " + Crates(true)[0], "wait 1.2"));
            Assert.True(Manager.jarSequences[6].gameObject.activeSelf);
            Assert.Equal(0f, asked.CurrentChild.GetComponent<_2dxFX_DesintegrationFX>().Desintegration);
            Assert.Equal(1f, asked.transform.GetChild(asked.transform.childCount - 1).GetComponent<_2dxFX_DesintegrationFX>().Desintegration);
        }

        [Fact]
        public void WrongCrateIsDisabledTillARightPickAndTheLastLifeLosesTheGame()
        {
            using var play = new Play("cap1game8");
            play.Do("wait 2.5");
            string wrong = Crates(false)[0];
            // A wrong crate plays "click" and costs a life, and the same crate stays silent after
            // that. After one right pick, two more wrong crates lose the game.
            Assert.Contains("[sound] click", play.Do("click " + wrong));
            Assert.Equal(2, GameAssert.Lives());
            Assert.DoesNotContain("[sound]", play.Do("click " + wrong));
            Assert.Equal(2, GameAssert.Lives());

            play.Do("click " + Crates(true)[0], "wait 1.2");
            string[] wrongs = Crates(false);
            play.Do("click " + wrongs[0], "click " + wrongs[1]);
            Assert.Contains("Playing video c1o8b.mp4", play.Do("wait 0.1"));
        }

        [Fact]
        public void LevelsRepeatTheLastFruitThenShuffleThePatternIntoTheCrates()
        {
            using var play = new Play("cap1game8");
            play.Do("wait 2.5");
            // At the start exactly one crate holds a fruit that is not in the pattern.
            Assert.Single(Manager.crates, c => !Pattern.Contains(c.CrateFruitIndex));
            FillLevel(play);

            int[] pattern = Pattern;
            // The second level repeats fruits: positions 1 and 2 match, and so do positions 0 and
            // 3, with one crate still off the pattern.
            Assert.Equal(pattern[1], pattern[2]);
            Assert.Equal(pattern[0], pattern[3]);
            Assert.Single(Manager.crates, c => !pattern.Contains(c.CrateFruitIndex));

            FillLevel(play);
            // In the third level every crate's fruit is in the pattern, and there are three
            // different fruits among the crates.
            Assert.All(Manager.crates, c => Assert.Contains(c.CrateFruitIndex, Pattern));
            Assert.Equal(3, Manager.crates.Select(c => c.CrateFruitIndex).Distinct().Count());
        }
    }
}
