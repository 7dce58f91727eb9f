/*
 * Drives the "cap1game14" scene through Play commands and checks the vowel-counting round by
 * reading live Unity objects. The word on screen is the current child's name on the scene's
 * VowelsElement, and the wand to click is derived from that word's vowel count. Three right
 * answers end in the "c1o14g.mp4" outro. Wrong wands lower the lives until "c1o14b.mp4" plays, and
 * wand clicks are only taken once the wands have risen to their asserted heights.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;
using static Tests.GameAssert;

namespace Tests
{
    public class Game14Tests
    {
        /// <summary>
        /// Reads the current child's name from the scene's one VowelsElement, so it must be called
        /// while such an element exists. A right answer destroys the element, and the next call
        /// finds its replacement.
        /// </summary>
        private static string Word()
        {
            return Object.FindObjectOfType<VowelsElement>().CurrentChild.name;
        }

        private static string RightWand()
        {
            // Only lowercase a, e, i, o and u are counted. For example, "apple" gives "wand2", and
            // an uppercase vowel or a 'y' adds nothing.
            return "wand" + Word().Count(c => "aeiou".Contains(c));
        }

        private static string WrongWand()
        {
            // Gives "wand2" when the right wand is "wand1" and "wand1" otherwise, so the result
            // never equals RightWand().
            return RightWand() == "wand1" ? "wand2" : "wand1";
        }

        [Fact]
        public void CountingTheVowelsOfEveryWordWins()
        {
            using var play = new Play("cap1game14");
            for (int i = 0; i < 3; i++)
            {
                string word = Word();
                Assert.Contains("[sound] " + word, play.Output);
                // The "wait 1" comes before the click because a click made right after the word
                // appears produces no sound (see the next test). The "wait 1.2" after it lets the
                // next word be dealt before the loop reads Word() again.
                string output = play.Do("wait 1", "click " + RightWand(), "wait 1.2");
                Assert.Contains("[sound] good", output);
                Assert.DoesNotContain("[sound] bad", output);
            }
            // After the third word the "elf" sequence is at index 1. The video has not started 1.5
            // s later, but it has after a further 0.6 s.
            ObjectSequence elf = Object.FindObjectsOfType<ObjectSequence>().First(s => s.name == "elf");
            Assert.Equal(1, elf.CurrentChildIndex);
            Assert.DoesNotContain("[scene] Video", play.Do("wait 1.5"));
            play.Do("wait 0.6");
            EndsWithOutro(play, "c1o14g.mp4");
        }

        [Fact]
        public void WandsTakeClicksOnceRisenAndTheRightOneBringsTheNextWord()
        {
            using var play = new Play("cap1game14");
            string first = Word();
            Assert.DoesNotContain("[sound]", play.Do("click " + RightWand()));
            play.Do("wait 1");
            // After one second every wand sits at y = -2.5. The earlier click produced no sound,
            // which shows the wands ignore clicks while rising.
            Assert.All(Object.FindObjectsOfType<VowelsWandEventListener>(), w => Assert.Equal(-2.5f, w.transform.position.y, 3));
            Assert.Contains("[sound] " + first, play.Do("click relisten"));
            // Relisten replays the word the first time and is silent on the immediate second
            // click.
            Assert.DoesNotContain("[sound]", play.Do("click relisten"));

            VowelsElement element = Object.FindObjectOfType<VowelsElement>();
            play.Do("click " + RightWand(), "wait 0.5");
            Assert.All(Object.FindObjectsOfType<VowelsWandEventListener>(), w => Assert.Equal(-6f, w.transform.position.y, 3));
            // Half a second after the right click the wands are down at y = -6, and the word is
            // partly disintegrated, somewhere between 0.3 and 0.9.
            Assert.InRange(element.CurrentChild.GetComponent<_2dxFX_DesintegrationFX>().Desintegration, 0.3f, 0.9f);
            string next = play.Do("wait 0.7");
            // UnityEngine.Object converts to false once destroyed, so this checks that the old
            // element is gone 1.2 s after the right click.
            Assert.False(element);
            Assert.Contains("[sound] " + Word(), next);
            Assert.NotEqual(first, Word());
        }

        [Fact]
        public void AWrongWandCostsALifeOnceAndTheLastOneLoses()
        {
            using var play = new Play("cap1game14");
            play.Do("wait 1");
            string wrong = WrongWand();
            // Waits first so that the wands can take the click. The second click on the same wrong
            // wand gives no "bad" sound and costs no life.
            Assert.Contains("[sound] bad", play.Do("click " + wrong));
            Assert.Equal(2, Lives());
            Assert.DoesNotContain("[sound] bad", play.Do("click " + wrong));
            Assert.Equal(2, Lives());

            string right = RightWand();
            // Picks the two names among wand1 to wand4 that are neither the right wand nor the
            // wrong wand already tried. For example, if right is wand3 and wrong is wand1, the
            // result is {wand2, wand4}. The first of these takes lives to 1 and the second loses
            // the game.
            string[] others = Enumerable.Range(1, 4).Select(n => "wand" + n).Where(w => w != right && w != wrong).ToArray();
            play.Do("click " + others[0]);
            Assert.Equal(1, Lives());
            play.Do("click " + others[1]);
            EndsWithOutro(play, "c1o14b.mp4");
        }
    }
}
