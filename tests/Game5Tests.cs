/*
 * Tests "cap1game5", where FairyElement objects at child index 1 are clicked as good and those at
 * index 0 as bad. Open only lists elements whose Collider2D is enabled, sorted by name. The tests
 * cover a five-click win, bad taps greying elements and costing lives, and good elements flying to
 * a target until the round's quota, read from FairySort.goodElementsSequence, brings the next
 * round.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game5Tests
    {
        private static FairyElement[] Open(int child)
        {
            // Elements with the given child index and an enabled collider. Open(-1) is used to
            // check that no element sits at index -1.
            return Object.FindObjectsOfType<FairyElement>()
                .Where(e => e.CurrentChildIndex == child && e.GetComponent<Collider2D>().enabled).OrderBy(e => e.name).ToArray();
        }

        [Fact]
        public void CollectingEveryGoodElementOfEachRoundWins()
        {
            using var play = new Play("cap1game5");
            play.Do("wait 1");
            for (int i = 0; i < 5; i++)
            {
                // Five good clicks, each followed by 2 s, reach "GAME DONE!" with no bad end.
                play.Do("click " + Open(1)[0].name, "wait 2");
            }
            Assert.Contains("GAME DONE!", play.Output);
            Assert.DoesNotContain("END GAME BAD!", play.Output);
            Assert.Contains("[scene] Video", play.Output);
            Assert.Contains("Playing video c1o5g.mp4", play.Output);
        }

        [Fact]
        public void BadTapsGreyTheElementAndCostLivesUntilTheGameIsLost()
        {
            using var play = new Play("cap1game5");
            play.Do("wait 1");
            FairyElement bad = Open(0)[0];
            // A bad tap plays "tap" and "fairybad", greys the element, and takes lives to 2.
            // Tapping it again plays no tap sound.
            string tap = play.Do("click " + bad.name);
            Assert.Contains("[sound] tap", tap);
            Assert.Contains("[animation] fairy: fairybad", tap);
            Assert.NotNull(bad.CurrentChild.GetComponentInChildren<_2dxFX_GrayScale>());
            Assert.Equal(2, GameAssert.Lives());
            Assert.DoesNotContain("[sound] tap", play.Do("click " + bad.name));

            for (int i = 0; i < 8 && !play.Output.Contains("[scene] Video"); i++)
            {
                // Runs at most 8 clicks and stops once the video starts. Each click hits a bad
                // element if one is open and a good one otherwise, so the bad end must come first.
                play.Do("click " + (Open(0).Length > 0 ? Open(0)[0] : Open(1)[0]).name, "wait 1.2");
            }
            Assert.Contains("END GAME BAD!", play.Output);
            Assert.Contains("Playing video c1o5b.mp4", play.Output);
        }

        [Fact]
        public void GoodElementsFlyToTheTargetAndTheRoundsQuotaBringsTheNextRound()
        {
            using var play = new Play("cap1game5");
            var sort = Object.FindObjectOfType<FairySort>();
            // FairySort takes no clicks until one second has passed.
            Assert.False(sort.CanClick);
            play.Do("wait 1");
            Assert.True(sort.CanClick);
            // The number of good clicks that ends the first round. For example, with {2, 3} one
            // more good click finishes round one, and round two then shows 3 good elements among
            // 5.
            int round = sort.goodElementsSequence[0];
            FairyElement bad = Open(0)[0];
            play.Do("click " + bad.name);

            FairyElement good = Open(1)[0];
            string tap = play.Do("click " + good.name, "wait 0.3");
            Assert.Contains("[sound] collect", tap);
            Assert.Contains("[animation] fairy: fairygood", tap);
            play.Do("wait 0.5");
            // 0.8 s after the tap the good element rests at (6, 3, 0) with its third child hidden.
            Assert.Equal(new Vector3(6, 3, 0), good.transform.position);
            Assert.False(good.transform.GetChild(2).gameObject.activeSelf);

            for (int i = 1; i < round; i++)
            {
                Assert.Empty(Open(-1));
                play.Do("click " + Open(1)[0].name, "wait 0.8");
            }
            Assert.Contains("Load new level!", play.Output);
            // After the new level loads, five elements are open, the collected element's third
            // child is shown again, and the bad element's grey effect is removed.
            play.Do("wait 1");
            Assert.Equal(5, Open(0).Length + Open(1).Length);
            Assert.True(good.transform.GetChild(2).gameObject.activeSelf);
            Assert.Null(bad.GetComponentInChildren<_2dxFX_GrayScale>());
            Assert.Equal(sort.goodElementsSequence[1], Open(1).Length);
        }
    }
}
