/*
 * Plays cap1game11 through Play and checks the rounds of finding the asked object. It covers
 * winning by answering each level, losing lives on wrong objects, and how the question sound,
 * relisten and the camera move behave. Level returns the single MouseLevel found and throws if
 * there are none or several, so each assertion reads the level currently in play. Wrong(index)
 * picks the index-th clickable object whose AssignedString differs from the current question.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game11Tests
    {
        private static MouseLevel Level()
        {
            return Object.FindObjectsOfType<MouseLevel>().Single();
        }

        private static ClickableObject Wrong(int index)
        {
            // Level() is called again inside the lambda, so the question is reread for every
            // candidate. ElementAt throws when fewer than index + 1 wrong objects exist.
            return Level().clickableObjects.Where(c => c.AssignedString != Level().currentQuestion).ElementAt(index);
        }

        [Fact]
        public void NamingTheAskedObjectOfEveryLevelWins()
        {
            using var play = new Play("cap1game11");
            play.Do("wait 1");
            // Two answered levels, each followed by 1.5 s, are enough to reach the video scene
            // with the win video.
            play.Do("click " + Level().currentQuestion, "wait 1.5");
            play.Do("click " + Level().currentQuestion, "wait 1.5");
            Assert.Contains("[scene] Video", play.Output);
            Assert.Contains("Playing video c1o11g.mp4", play.Output);
        }

        [Fact]
        public void WrongObjectsPlayAWrongClipAndCostLivesUntilTheGameIsLost()
        {
            using var play = new Play("cap1game11");
            play.Do("wait 1");
            // The first wrong click plays one of two wrong clips and costs a life. Clicking the
            // same object again leaves lives at 2, so repeating a wrong object costs nothing more.
            string first = play.Do("click " + Wrong(0).name);
            Assert.True(first.Contains("[sound] no") || first.Contains("[sound] try again"));
            Assert.Equal(2, GameAssert.Lives());
            play.Do("click " + Wrong(0).name);
            Assert.Equal(2, GameAssert.Lives());

            // Two further, distinct wrong objects take the remaining lives, and the lose video
            // plays within 0.1 s of the last one.
            play.Do("click " + Wrong(1).name);
            Assert.Equal(1, GameAssert.Lives());
            Assert.Contains("Playing video c1o11b.mp4", play.Do("click " + Wrong(2).name, "wait 0.1"));
        }

        [Fact]
        public void QuestionFollowsTheMouseSoundAndARightAnswerMovesTheCameraToTheNextLevel()
        {
            using var play = new Play("cap1game11");
            // The squeak is already in the output at load, before any command has run.
            Assert.Contains("[sound] squeak", play.Output);
            // A click right after loading gets no praise, and the question has not been spoken
            // yet; it arrives within 0.5 s.
            string opening = play.Do("click " + Level().currentQuestion);
            Assert.DoesNotContain("Good!", opening);
            string asked = "[sound] where is the " + Level().currentQuestion;
            Assert.DoesNotContain(asked, opening);
            Assert.Contains(asked, play.Do("wait 0.5"));
            // Relisten right after the question adds nothing, but after 1 s more it repeats the
            // question.
            Assert.DoesNotContain(asked, play.Do("click relisten"));
            Assert.Contains(asked, play.Do("wait 1", "click relisten"));

            MouseLevel first = Level();
            ClickableObject right = first.clickableObjects.First(c => c.AssignedString == first.currentQuestion);
            // The right object gives a yes sound and one particle cleaner. Within 0.4 s its mouse
            // animator is enabled and sits at local y 1.5, and relisten then asks nothing.
            string answer = play.Do("click " + right.name, "wait 0.4");
            Assert.Contains("[sound] yes", answer);
            Assert.Single(Object.FindObjectsOfType<EduUtils.Visual.ParticleSystemCleaner>());
            Assert.Equal(1.5f, right.mouseAnimator.transform.localPosition.y, 3);
            Assert.True(right.mouseAnimator.enabled);
            Assert.DoesNotContain("[sound] where", play.Do("click relisten"));

            // After 1.5 s the next level is current and the old one is inactive. The camera is at
            // (20, 0, -10), and no life has been lost.
            play.Do("wait 1.5");
            Assert.NotEqual(first, Level());
            Assert.False(first.gameObject.activeSelf);
            Assert.Equal(new Vector3(20, 0, -10), Camera.main.transform.position);
            Assert.Equal(3, GameAssert.Lives());
        }
    }
}
