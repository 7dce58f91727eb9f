/*
 * Plays the cap1game9 scene by clicking its two targets, "bubu" and "basket", and checks the log
 * lines printed along the way. The helpers read live state from the scene's L_FruitElementSequence
 * each time they are called. When CurrentChildIndex is 1, bubu is the right target; at any other
 * index, basket is. Right or Wrong is therefore evaluated before the click it names. Lives and the
 * closing outro are checked through GameAssert.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;
using static Tests.GameAssert;

namespace Tests
{
    public class Game9Tests
    {
        private static L_FruitElementSequence Item()
        {
            return Object.FindObjectOfType<L_FruitElementSequence>();
        }

        private static string Word()
        {
            // The falling word is the name of the current child of the ObjectSequence that sits on
            // the sequence's own current child.
            return Item().CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name;
        }

        private static string Right()
        {
            // Wrong mirrors this test, so the two helpers always name different targets.
            return Item().CurrentChildIndex == 1 ? "bubu" : "basket";
        }

        private static string Wrong()
        {
            return Item().CurrentChildIndex == 1 ? "basket" : "bubu";
        }

        private static string PlayRight(Play play)
        {
            // Each round clicks the right answer and waits 0.6 s so the flying item lands before
            // the next click. The loop stops once a Video scene load has been printed, or after 10
            // rounds, so a stuck game fails instead of hanging.
            for (int i = 0; i < 10 && !play.Output.Contains("[scene] Video"); i++)
            {
                play.Do("click " + Right(), "wait 0.6");
            }
            // A last short wait lets the pending scene load print.
            return play.Do("wait 0.1");
        }

        [Fact]
        public void ToAskRightAnswersWin()
        {
            using var play = new Play("cap1game9", 1);
            PlayRight(play);
            // With seed 1, the game ends after four good sounds and never reports "No more
            // elements!".
            Assert.Equal(4, play.Output.Split('\n').Count(l => l.StartsWith("[sound] good")));
            Assert.DoesNotContain("No more elements!", play.Output);
            EndsWithOutro(play, "c1o9g.mp4");
        }

        [Fact]
        public void BubuEatsTheGoodItemsAndTheGameIsWonWhenTheyRunOut()
        {
            using var play = new Play("cap1game9", 6);
            // Seed 6 starts at index 1, so clicking bubu is right here and plays the eat
            // animation; that run counts three good sounds and does run out of elements.
            Assert.Equal(1, Item().CurrentChildIndex);
            Assert.Contains("[animation] bubu: bubu10eat", play.Do("click bubu", "wait 0.6"));
            PlayRight(play);
            Assert.Equal(3, play.Output.Split('\n').Count(l => l.StartsWith("[sound] good")));
            Assert.Contains("No more elements!", play.Output);
            EndsWithOutro(play, "c1o9g.mp4");
        }

        [Fact]
        public void RelistenRepeatsTheFallingWordUntilItIsPlaced()
        {
            using var play = new Play("cap1game9");
            // The word is read before any click, while the first item falls.
            string word = Word();
            Assert.Contains("[sound] " + word, play.Output);
            // A relisten straight after the word is silent, but one after a 1 s wait repeats it;
            // once the right target is clicked, relisten is silent again.
            Assert.DoesNotContain("[sound]", play.Do("click relisten"));
            Assert.Contains("[sound] " + word, play.Do("wait 1", "click relisten"));
            play.Do("wait 1", "click " + Right());
            Assert.DoesNotContain("[sound]", play.Do("click relisten"));
        }

        [Fact]
        public void TheOtherTargetTakesNoClickWhileTheFoundItemFlies()
        {
            using var play = new Play("cap1game9");
            // Wrong is read first, because clicking the right target can change the index.
            string wrong = Wrong();
            play.Do("click " + Right());
            Assert.Contains("Nothing to click named " + wrong, play.Do("click " + wrong));
            Assert.Equal(3, Lives());
            play.Do("wait 0.6");
            Assert.Contains("[sound] good", play.Do("click " + Right()));
        }

        [Fact]
        public void AWrongTargetCostsALifeAndTakesNoClickAndTheLastOneLoses()
        {
            using var play = new Play("cap1game9");
            // Runs for 3 and then 2 lives. Each first wrong click plays the bad animation and
            // costs a life, a repeat click on the same target is refused at no cost, and a right
            // click moves on. One life is left afterward, so the next wrong click loses.
            for (int lives = 3; lives > 1; lives--)
            {
                string wrong = Wrong();
                Assert.Contains("[animation] bubu: bubu10bad", play.Do("click " + wrong));
                Assert.Equal(lives - 1, Lives());
                Assert.Contains("Nothing to click named " + wrong, play.Do("click " + wrong));
                Assert.Equal(lives - 1, Lives());
                play.Do("click " + Right(), "wait 0.6");
            }
            play.Do("click " + Wrong());
            EndsWithOutro(play, "c1o9b.mp4");
        }
    }
}
