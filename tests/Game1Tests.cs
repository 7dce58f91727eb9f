/*
 * Tests "cap1game1", where each A_LetterElement shape shows a picture and is flagged good or bad
 * through isGoodElement. Shapes are always read sorted by name so repeated queries line up. A
 * shape counts as visible when it is not in transition and its disintegration is below one half.
 * The tests cover winning across ten seeds, hover sounds and the dealing of the next set, and
 * losing lives on bad shapes.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;
using static Tests.GameAssert;

namespace Tests
{
    public class Game1Tests
    {
        private static A_LetterElement[] Shapes()
        {
            // Sorting by name keeps the indices stable between calls instead of depending on the
            // order FindObjectsOfType returns.
            return Object.FindObjectsOfType<A_LetterElement>().OrderBy(e => e.name).ToArray();
        }

        private static string Picture(A_LetterElement shape)
        {
            // Returns the picture name, taken from the ObjectSequence on the shape's current
            // child. This is the name that hovering is expected to announce as "[sound] <name>".
            return shape.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name;
        }

        private static bool Shown(A_LetterElement shape)
        {
            // A value of 0.5 marks the midpoint of the disintegration effect. For example, a shape
            // at 0.2 that is not in transition counts as shown, while one at 0.7 does not.
            return !shape.InTransition && shape.desintegrationFX.Desintegration < 0.5f;
        }

        /// <summary>
        /// A player picks the first set's bad shapes, then clicks each set's good shapes one after
        /// another: every set can be finished and every shape of the next set is shown.
        /// </summary>
        [Fact]
        public void FindingEveryGoodPictureWins()
        {
            // Each seed gets a fresh Play, so every seed deals its own sets. The seed number goes
            // into the failure message so a failing deal can be reproduced.
            for (int seed = 1; seed <= 10; seed++)
            {
                using var play = new Play("cap1game1", seed);
                foreach (A_LetterElement shape in Shapes().Where(s => !s.isGoodElement))
                {
                    play.Do("click " + shape.name, "wait 1.2");
                }
                // The loop has no cap and ends only when "[scene] Video" appears in the
                // accumulated output. After each set's 2.5 s wait, every shape of the new set must
                // be fully shown.
                while (!play.Output.Contains("[scene] Video"))
                {
                    foreach (A_LetterElement shape in Shapes().Where(s => s.isGoodElement))
                    {
                        play.Do("click " + shape.name, "wait 0.3");
                    }
                    play.Do("wait 2.5");
                    Assert.All(Shapes(), s => Assert.True(Shown(s), "seed " + seed + ": " + s.name + " is not shown"));
                }
                EndsWithOutro(play, "c1o1g.mp4");
            }
        }

        [Fact]
        public void HoverSpeaksThePictureAndAFinishedSetDealsTheNext()
        {
            using var play = new Play("cap1game1");
            A_LetterElement[] good = Shapes().Where(s => s.isGoodElement).ToArray();
            A_LetterElement bad = Shapes().First(s => !s.isGoodElement);
            // Hovering either a good or a bad shape speaks its picture name.
            Assert.Contains("[sound] " + Picture(good[0]), play.Do("hover " + good[0].name));
            Assert.Contains("[sound] " + Picture(bad), play.Do("hover " + bad.name));

            // Each good click plays "good", leaves exactly one ParticleSystemCleaner alive, and
            // puts the shape into transition. The 1.2 s wait must let the previous effect clear
            // before the next click, or the Single check fails.
            foreach (A_LetterElement shape in good)
            {
                Assert.Contains("[sound] good", play.Do("click " + shape.name));
                Assert.Single(Object.FindObjectsOfType<ParticleSystemCleaner>());
                Assert.True(shape.InTransition);
                play.Do("wait 1.2");
            }
            // Finishing the set plays the "bubugood" head animation. 1.2 s later the new set is
            // fully shown and holds at least one good shape.
            Assert.Contains("[animation] head: bubugood", play.Output);
            play.Do("wait 1.2");
            Assert.All(Shapes(), s => Assert.True(Shown(s)));
            Assert.Contains(Shapes(), s => s.isGoodElement);
        }

        [Fact]
        public void BadShapesCostLivesAndTheLastOneLoses()
        {
            using var play = new Play("cap1game1");
            // Runs at most 20 rounds and stops early once the video scene starts. Each round
            // clicks the first shown bad shape, or, when none is left, a shown good shape,
            // followed by 2.5 s for the next set.
            for (int round = 0; round < 20 && !play.Output.Contains("[scene] Video"); round++)
            {
                A_LetterElement bad = Shapes().FirstOrDefault(s => !s.isGoodElement && Shown(s));
                if (bad != null)
                {
                    int before = Lives();
                    string output = play.Do("click " + bad.name);
                    Assert.Contains("[sound] bad", output);
                    Assert.Contains("[animation] head: bububad", output);
                    // When the click was made on the last life, the loop stops and the outro check
                    // below decides the test.
                    if (before == 1)
                    {
                        break;
                    }
                    Assert.Equal(before - 1, Lives());
                    // After the drop of one life, clicking the same shape again 1.2 s later costs
                    // nothing more.
                    play.Do("wait 1.2", "click " + bad.name);
                    Assert.Equal(before - 1, Lives());
                }
                else
                {
                    // First throws when no good shape is shown, which would fail the test instead
                    // of looping.
                    play.Do("click " + Shapes().First(s => s.isGoodElement && Shown(s)).name, "wait 2.5");
                }
            }
            EndsWithOutro(play, "c1o1b.mp4");
        }
    }
}
