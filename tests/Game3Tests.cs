/*
 * Tests "cap1game3", a kitchen round in which a log line "Asking for X (a and b )" names two
 * products to click, and a hand button then judges whether the dish is healthy. Helpers read the
 * latest order from the output and the scene's BubuKitchener objects. The tests cover a five-dish
 * win, lives lost on wrong products and hands, and relisten and shelf clicks being ignored while
 * the hands wait.
 */
using System.Linq;
using System.Text.RegularExpressions;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game3Tests
    {
        private static string[] Dish(Play play)
        {
            // Takes the two names from the latest "Asking for" line. The pattern expects a space
            // before the closing parenthesis, and Last throws if no order has been logged.
            Match asked = Regex.Matches(play.Output, @"Asking for \w+ \((\w+) and (\w+) \)").Last();
            return new[] { asked.Groups[1].Value, asked.Groups[2].Value };
        }

        private static bool OnDish(string ingredient)
        {
            // True once a product with that name is on the dish. Before the click the product is
            // only on the shelf.
            return Object.FindObjectsOfType<BubuKitchener_ProductID>().Any(p => p.name == ingredient);
        }

        private static string RightHand()
        {
            // Returns healthyHand only if every product on the dish has itsHealthy set, so one
            // unhealthy product gives unhealthyHand. With no products, All is true and healthyHand
            // is returned.
            return Object.FindObjectsOfType<BubuKitchener_ProductID>().All(p => p.itsHealthy) ? "healthyHand" : "unhealthyHand";
        }

        private static GameObject[] Wrong(string[] wanted)
        {
            return Object.FindObjectsOfType<BubuKitchener_ClickableProduct>().Select(p => p.gameObject).Where(p => !wanted.Contains(p.name)).ToArray();
        }

        private static int Face()
        {
            // The tests expect index 2 after a right product and index 0 after a wrong one.
            return BubuKitchener_BubuController.Instance.bubuFaceSequence.CurrentChildIndex;
        }

        [Fact]
        public void FiveDishesMadeAndJudgedWinTheGame()
        {
            using var play = new Play("cap1game3");
            for (int dish = 0; dish < 5; dish++)
            {
                string voice = Regex.Matches(play.Output, @"\[sound\] (\w+)").Last().Groups[1].Value;
                // The kid shown follows the last voice sound: a name starting with "SB" selects
                // child 0, and any other name selects child 1.
                Assert.Equal(voice.StartsWith("SB") ? 0 : 1, Object.FindObjectOfType<BubuKitchenerMain>().kids.CurrentChildIndex);
                string[] wanted = Dish(play);
                Assert.False(OnDish(wanted[0]));
                play.Do("click " + wanted[0], "wait 0.1");
                Assert.True(OnDish(wanted[0]));
                Assert.Equal(2, Face());
                // The second product completes the dish: exactly one "Product si done!" is logged,
                // and four ProductID objects exist.
                Assert.Single(Regex.Matches(play.Do("click " + wanted[1], "wait 1"), "Product si done!"));
                Assert.Equal(4, Object.FindObjectsOfType<BubuKitchener_ProductID>().Length);
                Assert.Contains("GOOD!", play.Do("click " + RightHand(), "wait 1"));
            }
            Assert.Contains("[scene] Video", play.Output);
            Assert.Contains("Playing video c1o3g.mp4", play.Output);
        }

        [Fact]
        public void WrongProductsAndHandsCostALifeOnceEachAndTheLastEndsTheGame()
        {
            using var play = new Play("cap1game3");
            string[] wanted = Dish(play);
            GameObject[] wrong = Wrong(wanted);
            // A wrong product sets the face to 0. Clicking it again 0.3 s later finds it fully
            // grey, and only one life has been lost.
            play.Do("click " + wrong[0].name, "wait 0.1");
            Assert.Equal(0, Face());
            play.Do("wait 0.3", "click " + wrong[0].name, "wait 0.1");
            Assert.Equal(1f, wrong[0].GetComponent<_2dxFX_GrayScale>()._EffectAmount);
            Assert.Equal(2, GameAssert.Lives());

            play.Do("click " + wanted[0], "click " + wanted[1], "wait 1");
            string wrongHand = RightHand() == "healthyHand" ? "unhealthyHand" : "healthyHand";
            // After a wrong hand, that hand can no longer be clicked, while the right hand still
            // answers "GOOD!". With the wrong product and the wrong hand, the next wrong product
            // is the third loss and ends the game.
            Assert.Contains("BAD!", play.Do("click " + wrongHand, "wait 0.5"));
            Assert.Contains("Nothing to click named " + wrongHand, play.Do("click " + wrongHand));
            Assert.Contains("GOOD!", play.Do("click " + RightHand(), "wait 1"));

            play.Do("click " + Wrong(Dish(play))[0].name, "wait 0.1");
            GameAssert.EndsWithOutro(play, "c1o3b.mp4");
        }

        [Fact]
        public void RelistenRepeatsTheOrderUntilFoundAndTheShelfWaitsForTheHands()
        {
            using var play = new Play("cap1game3");
            string voice = Regex.Matches(play.Output, @"\[sound\] (\w+)").Last().Groups[1].Value;
            string[] wanted = Dish(play);
            // Relisten repeats the order's voice while the dish is open and is silent once both
            // products have been placed.
            Assert.Contains("[sound] " + voice, play.Do("wait 1", "click relisten", "wait 1"));
            play.Do("click " + wanted[0], "click " + wanted[1], "wait 1");
            Assert.DoesNotContain("[sound]", play.Do("click relisten", "wait 1"));

            string other = Object.FindObjectsOfType<BubuKitchener_ClickableProduct>().First().name;
            // While the hands wait, a click on a shelf product plays nothing and costs no life.
            Assert.DoesNotContain("[sound]", play.Do("click " + other, "wait 0.5"));
            Assert.Equal(3, GameAssert.Lives());
        }
    }
}
