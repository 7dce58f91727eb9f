/*
 * Plays the cap1game10 scene through Play with wait and click commands, and checks three cases:
 * collecting leaves with LetterIndex 0, which the tests call T leaves, clicking leaves with other
 * letters, and leaving leaves alone. Leaves selects unverified leaves by whether their LetterIndex
 * is 0. NextT waits in quarter-second steps until such a leaf exists. Click turns a leaf into a
 * numbered click command by finding its collider's game object among the host's targets. Lives and
 * the outro are checked through GameAssert after each case.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game10Tests
    {
        /// <summary>
        /// With t true this yields unverified leaves whose LetterIndex is 0; with t false it yields
        /// unverified leaves with any other index. Verified leaves are left out in both cases.
        /// </summary>
        private static IEnumerable<Leaf> Leaves(bool t)
        {
            return Object.FindObjectsOfType<Leaf>().Where(l => !l.verified && (l.LetterIndex == 0) == t);
        }

        /// <summary>
        /// The click command for a leaf: its number among the click targets.
        /// </summary>
        private static string Click(Play play, Leaf leaf)
        {
            List<Component> targets = play.Host.Targets();
            Collider2D collider = leaf.GetComponentInChildren<Collider2D>();
            // The index is shifted by one, so the first target becomes "click 1" and index 2
            // becomes "click 3". A collider that matches no target gives -1 and so produces "click
            // 0".
            return "click " + (targets.FindIndex(c => c.gameObject == collider.gameObject) + 1);
        }

        private static Leaf NextT(Play play)
        {
            // Polls at most 20 times, which is up to 5 s of game time; First then throws if no
            // such leaf has appeared.
            for (int i = 0; i < 20 && !Leaves(true).Any(); i++)
            {
                play.Do("wait 0.25");
            }
            return Leaves(true).First();
        }

        [Fact]
        public void CollectingEnoughTLeavesWinsOnceThePickupSoundEnds()
        {
            using var play = new Play("cap1game10");
            play.Do("wait 1");
            // Two pickups are checked one at a time. Each must give a pickup sound and a particle
            // cleaner within 0.7 s, followed by a further 0.3 s wait.
            for (int i = 0; i < 2; i++)
            {
                Assert.Contains("[sound] pickup", play.Do(Click(play, NextT(play)), "wait 0.7"));
                Assert.NotNull(Object.FindObjectOfType<ParticleSystemCleaner>());
                play.Do("wait 0.3");
            }
            // The third T leaf ends the game. Within 0.3 s every leaf is dissolving, yet the video
            // scene has not loaded, so the win waits for the pickup sound to end.
            play.Do(Click(play, NextT(play)), "wait 0.3");
            Assert.All(Object.FindObjectsOfType<Leaf>(), l => Assert.True(l.GetComponentInChildren<_2dxFX_DesintegrationFX>().Desintegration > 0));
            Assert.DoesNotContain("[scene] Video", play.Output);
            play.Do("wait 0.4");
            GameAssert.EndsWithOutro(play, "c1o10g.mp4");
        }

        [Fact]
        public void AnotherLetterDissolvesAndCostsALifeAndTheLastLifeLosesTheGame()
        {
            using var play = new Play("cap1game10");
            play.Do("wait 1");
            Leaf leaf = Leaves(false).First();
            // A wrong letter gives a click sound, takes one life from three, and has the leaf more
            // than 0.3 dissolved within 0.5 s. About 0.6 s later the leaf is destroyed, which the
            // implicit bool reports as false.
            Assert.Contains("[sound] click", play.Do(Click(play, leaf), "wait 0.5"));
            Assert.Equal(2, GameAssert.Lives());
            Assert.True(leaf.GetComponentInChildren<_2dxFX_DesintegrationFX>().Desintegration > 0.3f);
            play.Do("wait 0.6");
            Assert.False(leaf);

            // Two more wrong clicks use up the remaining lives, and the lose video plays within
            // 0.1 s of the last one.
            play.Do(Click(play, Leaves(false).First()));
            play.Do(Click(play, Leaves(false).First()), "wait 0.1");
            Assert.Contains("Playing video c1o10b.mp4", play.Output);
        }

        [Fact]
        public void UnclickedLeavesFallToTheirSideAndDissolveWhileATLeafIsAlwaysThereUpToTheCap()
        {
            using var play = new Play("cap1game10");
            // The first leaf's starting side decides where it must land: an x below 0 gives -1, so
            // the leaf is expected at (-6, -5, 0).
            Leaf first = Object.FindObjectOfType<Leaf>();
            float side = first.transform.position.x < 0 ? -1 : 1;
            // Ten half-second waits cover 5 s. At each check at least one leaf with LetterIndex 0
            // exists, and between one and four leaves are present.
            for (int i = 0; i < 10; i++)
            {
                play.Do("wait 0.5");
                Assert.NotEmpty(Leaves(true));
                Assert.InRange(Object.FindObjectsOfType<Leaf>().Length, 1, 4);
            }
            Assert.Equal(new Vector3(6 * side, -5, 0), first.transform.position);
            // A further 1.1 s destroys the leaf, yet lives stay at 3, so a leaf that falls
            // unclicked costs nothing.
            play.Do("wait 1.1");
            Assert.False(first);
            Assert.Equal(3, GameAssert.Lives());
        }
    }
}
