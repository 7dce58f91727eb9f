/*
 * Tests "cap1game4": a plain ObjectSequence shows the asked picture, and the right tile is the
 * ClickableObjectSequence whose current child index matches it. Tiles are read sorted by name. The
 * tests cover a two-picture win, wrong tiles going grey and costing lives, the hover overlay, and
 * the transition to a new picture.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game4Tests
    {
        private static ClickableObjectSequence[] Tiles()
        {
            return Object.FindObjectsOfType<ClickableObjectSequence>().OrderBy(t => t.name).ToArray();
        }

        private static int Asked()
        {
            // Takes the first ObjectSequence that is not a ClickableObjectSequence and uses its
            // current index as the asked picture.
            return Object.FindObjectsOfType<ObjectSequence>().First(s => !(s is ClickableObjectSequence)).CurrentChildIndex;
        }

        private static ClickableObjectSequence Right()
        {
            // First throws if no tile currently shows the asked picture.
            return Tiles().First(t => t.CurrentChildIndex == Asked());
        }

        [Fact]
        public void MatchingEveryAskedPictureWinsOnceTheSoundsEnd()
        {
            using var play = new Play("cap1game4");
            play.Do("wait 1");
            play.Do("click " + Right().name, "wait 2");
            play.Do("click " + Right().name, "wait 0.6");
            // After the second right tile "GAME DONE!" is logged, but the video only starts after
            // a further second.
            Assert.Contains("GAME DONE!", play.Output);
            Assert.DoesNotContain("[scene] Video", play.Output);
            string end = play.Do("wait 1");
            GameAssert.EndsWithOutro(play, "c1o4g.mp4");
        }

        [Fact]
        public void WrongTilesGreyLockAndCostLivesUntilTheGameIsLost()
        {
            using var play = new Play("cap1game4");
            play.Do("wait 1");
            ClickableObjectSequence[] wrong = Tiles().Where(t => t != Right()).ToArray();
            // Two quick clicks on one wrong tile give a "bad" sound and cost one life. The tile
            // gets a grayscale component, and the right tile stays clickable. The test needs three
            // wrong tiles, and the third loses.
            Assert.Contains("[sound] bad", play.Do("click " + wrong[0].name, "click " + wrong[0].name));
            Assert.NotNull(wrong[0].CurrentChild.GetComponent<_2dxFX_GrayScale>());
            Assert.Equal(2, GameAssert.Lives());
            Assert.True(Right().CanClick);

            play.Do("click " + wrong[1].name);
            Assert.Equal(1, GameAssert.Lives());
            string end = play.Do("click " + wrong[2].name, "wait 0.1");
            Assert.Contains("Playing video c1o4b.mp4", end);
        }

        [Fact]
        public void HoverShowsTheOverlayButTheCharNeitherHoversNorAnswers()
        {
            using var play = new Play("cap1game4");
            play.Do("wait 1", "hover char");
            // Looks up the overlay child of the first tile by name.
            GameObject overlay = Tiles()[0].transform.Cast<Transform>().First(t => t.name == "overlay").gameObject;
            Assert.False(overlay.activeSelf);
            // Hovering "char" leaves the tile overlay off, and clicking it logs nothing with
            // "answer" in it. Moving the hover from tile1 to tile2 switches tile1's overlay on and
            // then off again.
            Assert.DoesNotContain("answer", play.Do("click char"));
            play.Do("hover tile1");
            Assert.True(overlay.activeSelf);
            play.Do("hover tile2");
            Assert.False(overlay.activeSelf);
        }

        [Fact]
        public void RightTileBringsStarsThenTheTilesLeaveAndANewPictureComes()
        {
            using var play = new Play("cap1game4");
            play.Do("wait 1");
            int first = Asked();
            ClickableObjectSequence wrong = Tiles().First(t => t != Right());
            play.Do("click " + wrong.name, "click " + Right().name);
            // Right after the right tile there is one particle effect and every tile is locked.
            Assert.Single(Object.FindObjectsOfType<ParticleSystemCleaner>());
            Assert.All(Tiles(), t => Assert.False(t.CanClick));
            play.Do("wait 0.9");
            // After 0.9 s the tiles have moved more than 10 units from x = 0, and the grey effect
            // is gone, inactive children included. After another second a new picture is asked and
            // some tile matches it.
            Assert.True(Mathf.Abs(wrong.transform.position.x) > 10);
            Assert.Null(wrong.GetComponentInChildren<_2dxFX_GrayScale>(true));
            play.Do("wait 1");
            Assert.NotEqual(first, Asked());
            Assert.Equal(Asked(), Right().CurrentChildIndex);
            // Only the one wrong click counted, so the lives stand at 2.
            Assert.Equal(2, GameAssert.Lives());
        }
    }
}
