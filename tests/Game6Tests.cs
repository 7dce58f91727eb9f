/*
 * Tests "cap1game6", where cans named red, blue and yellow water flowers. The right can is the
 * membershipName of the SelectedFlower in the last garden by name. The tests cover watering
 * through two gardens to a win, wrong cans costing lives, and cans being locked while one is away.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game6Tests
    {
        private static GardenFlower Garden()
        {
            // Sorting by name and taking the last picks "garden2" over "garden1" while both exist.
            return Object.FindObjectsOfType<GardenFlower>().OrderBy(g => g.name).Last();
        }

        private static string RightCan()
        {
            return Garden().SelectedFlower.membershipName;
        }

        private static string WrongCan(string other = null)
        {
            // The first colour that is neither right nor other. Passing the first wrong can gives
            // a second, different wrong can.
            return new[] { "red", "blue", "yellow" }.First(c => c != RightCan() && c != other);
        }

        [Fact]
        public void WateringEveryAskedFlowerOfBothGardensWins()
        {
            using var play = new Play("cap1game6");
            play.Do("wait 1");
            SpriteRenderer flower = Garden().SelectedFlower.GetComponent<SpriteRenderer>();
            // The asked flower has alpha 0.3 before watering and 1 after four seconds.
            Assert.Equal(0.3f, flower.color.a, 3);
            play.Do("click " + RightCan(), "wait 4");
            Assert.Equal(1f, flower.color.a, 3);
            for (int i = 0; i < 2; i++)
            {
                Assert.Contains("[sound] good", play.Do("click " + RightCan(), "wait 4"));
            }
            // Three waterings finish garden1: it is removed, and the camera moves to x = 21. One
            // watering in garden2 then wins.
            Assert.Equal("garden2", Garden().name);
            Assert.Single(Object.FindObjectsOfType<GardenFlower>());
            Assert.Equal(21f, Camera.main.transform.position.x, 3);

            play.Do("click " + RightCan(), "wait 4.5");
            GameAssert.EndsWithOutro(play, "c1o6g.mp4");
        }

        [Fact]
        public void WrongCansCostALifeOnceInARowAndTheLastEndsTheGame()
        {
            using var play = new Play("cap1game6");
            play.Do("wait 1");
            string first = WrongCan();
            string second = WrongCan(first);
            // A second click on the same wrong can costs nothing, but the same can clicked again
            // after a different wrong one costs the last life.
            play.Do("click " + first, "click " + first);
            Assert.Equal(2, GameAssert.Lives());
            play.Do("click " + second);
            Assert.Equal(1, GameAssert.Lives());
            play.Do("click " + first, "wait 0.5");
            GameAssert.EndsWithOutro(play, "c1o6b.mp4");
        }

        [Fact]
        public void NoCanTakesAClickWhileOneIsAway()
        {
            using var play = new Play("cap1game6");
            play.Do("wait 1");
            string right = RightCan();
            string wrong = WrongCan();
            play.Do("click " + right, "wait 0.2");
            // 0.2 s after the right can leaves, neither a wrong nor a right click makes any sound,
            // and the lives stay at 3.
            Assert.DoesNotContain("[sound]", play.Do("click " + wrong, "click " + right));
            Assert.Equal(3, GameAssert.Lives());
        }
    }
}
