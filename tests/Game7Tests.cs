/*
 * Tests "cap1game7", where the I_ArrowSequence at child index 5 is the right arrow. Each
 * I_ConnectionPoint holds parallel arrays _referenceArrows, _referencePositions and
 * _referencePoints, and the same index ties an arrow to its position and to the point it leads to.
 * The fairy moves from point to point as right arrows are clicked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game7Tests
    {
        private static I_ArrowSequence RightArrow()
        {
            // First throws if no arrow is at child index 5.
            return Object.FindObjectsOfType<I_ArrowSequence>().First(a => a.CurrentChildIndex == 5);
        }

        private static I_ConnectionPoint PointOf(I_ArrowSequence arrow)
        {
            // The connection point whose arrow list holds that arrow.
            return Object.FindObjectsOfType<I_ConnectionPoint>().First(p => p._referenceArrows.Contains(arrow));
        }

        private static I_ArrowSequence WrongArrow()
        {
            // Another arrow at the same point as the right one.
            return PointOf(RightArrow())._referenceArrows.First(a => a != RightArrow());
        }

        [Fact]
        public void TheArrowsShowingTheLetterLeadTheFairyToTheEnd()
        {
            using var play = new Play("cap1game7");
            play.Do("wait 1.5");
            I_ArrowSequence right = RightArrow();
            I_ConnectionPoint start = PointOf(right);
            Assert.Equal(start.transform.position, Object.FindObjectOfType<I_Fairy>().transform.position);
            // The right arrow sits at the position stored at its own index in the start point's
            // arrays.
            Assert.Equal(start._referencePositions[System.Array.IndexOf(start._referenceArrows, right)].position, right.transform.position);

            I_ConnectionPoint middle = start._referencePoints[System.Array.IndexOf(start._referenceArrows, right)];
            // Two seconds after the click, the fairy is at the point that arrow leads to, the next
            // right arrow belongs to that point, and the clicked arrow is inactive.
            play.Do("click " + right.name, "wait 2");
            Assert.Equal(middle.transform.position, Object.FindObjectOfType<I_Fairy>().transform.position);
            Assert.Same(middle, PointOf(RightArrow()));
            Assert.False(right.gameObject.activeSelf);

            string output = play.Do("click " + RightArrow().name, "wait 1.6");
            // Counting the pieces from splitting on "[sound] good", minus one, shows two good
            // sounds. The video starts only after a further second.
            Assert.Equal(2, output.Split("[sound] good").Length - 1);
            Assert.DoesNotContain("[scene] Video", output);
            output = play.Do("wait 1");
            GameAssert.EndsWithOutro(play, "c1o7g.mp4");
        }

        [Fact]
        public void AWrongArrowFadesAndCostsALifeOnceAndTheLastLifeEndsTheGame()
        {
            using var play = new Play("cap1game7");
            play.Do("wait 1.5");
            I_ArrowSequence wrong = WrongArrow();
            Assert.Contains("[sound] bad", play.Do("click " + wrong.name, "wait 0.5"));
            // Half a second after the click, the wrong arrow has faded to alpha 0. After a repeat
            // click on it, the lives stand at 1.
            Assert.Equal(0f, wrong.GetComponent<SpriteRenderer>().color.a, 3);
            play.Do("click " + wrong.name);
            Assert.Equal(1, GameAssert.Lives());

            play.Do("click " + RightArrow().name, "wait 2");
            // A wrong arrow at the next point ends the game.
            play.Do("click " + WrongArrow().name, "wait 0.5");
            GameAssert.EndsWithOutro(play, "c1o7b.mp4");
        }
    }
}
