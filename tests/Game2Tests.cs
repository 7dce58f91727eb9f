/*
 * Tests "cap1game2", where a prompt names a place and clicking the ClickableShape with that
 * ShapePlaceString sends the Bear there. Asked places are parsed from the "Question: " lines in
 * the accumulated output, so the list grows as the game asks. The tests cover a win over three
 * sets of two questions, lives lost on wrong places, and clicks being ignored until the prompt and
 * the bear allow them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using EduUtils.GameUtil;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game2Tests
    {
        private static string[] Asked(Play play)
        {
            // Returns every \w+ that follows "Question: ", in output order and with duplicates
            // kept, so the last entry is the current question.
            return Regex.Matches(play.Output, @"Question: (\w+)").Select(m => m.Groups[1].Value).ToArray();
        }

        private static string[] WrongPlaces(Play play)
        {
            // Last throws if nothing has been asked yet.
            string asked = Asked(play).Last();
            return Object.FindObjectsOfType<ClickableShape>().Select(s => s.ShapePlaceString).Where(p => p != asked).ToArray();
        }

        [Fact]
        public void RightPlacesWinAfterThreeSetsWithoutAskingAPlaceTwice()
        {
            using var play = new Play("cap1game2");
            play.Do("wait 1.2");
            // Asked(play).Length is evaluated again on every pass. The loop therefore keeps going
            // as long as answers bring new questions, and six questions give six passes.
            for (int answered = 0; answered < Asked(play).Length; answered++)
            {
                string place = Asked(play)[answered];
                int order = Object.FindObjectsOfType<ClickableShape>().First(s => s.ShapePlaceString == place).sortingOrder;
                play.Do("click " + place, "wait 0.1");
                // 0.1 s after the click, the Bear has taken the sortingOrder of the shape it was
                // sent to.
                Assert.Equal(order, Bear.Instance.sortingOrder);
                play.Do("wait 2.8");
            }
            // Splitting on "asking" and dropping the text before the first match gives one chunk
            // per set. Each chunk must hold exactly two questions, and all six places must differ.
            string[] sets = play.Output.Split("asking").Skip(1).ToArray();
            Assert.Equal(3, sets.Length);
            Assert.All(sets, set => Assert.Equal(2, Regex.Matches(set, "Question: ").Count));
            Assert.Equal(6, Asked(play).Distinct().Count());
            Assert.Contains("[scene] Video", play.Output);
            Assert.Contains("Playing video c1o2g.mp4", play.Output);
        }

        [Fact]
        public void WrongPlacesCostALifeOnceEachAndTheLastEndsTheGame()
        {
            using var play = new Play("cap1game2");
            play.Do("wait 1.2");
            string[] wrong = WrongPlaces(play);
            // Clicking the same wrong place twice costs one life only. The other two wrong places
            // then end the game, so this test needs at least three shapes besides the asked one.
            play.Do("click " + wrong[0], "wait 0.3", "click " + wrong[0], "wait 0.3");
            Assert.Equal(2, GameAssert.Lives());
            play.Do("click " + wrong[1], "wait 0.3", "click " + wrong[2], "wait 0.3");
            GameAssert.EndsWithOutro(play, "c1o2b.mp4");
        }

        [Fact]
        public void ShapesWaitForThePromptAndTheBearWhileRelistenRepeatsThePlace()
        {
            using var play = new Play("cap1game2");
            string place = Asked(play).Last();
            // A click before the prompt has finished plays no sound and leaves the bear READY.
            Assert.DoesNotContain("[sound]", play.Do("click " + place, "wait 0.1"));
            Assert.Equal(Bear.BearState.READY, Bear.Instance.bearState);

            play.Do("wait 1");
            Assert.Contains("[sound] " + place, play.Do("click relisten", "wait 1.1"));
            play.Do("click " + place);
            // A right click starts the bear MOVING. A wrong click made during the move plays no
            // "bad" sound and costs no life, and 2.5 s later the second question is asked and
            // spoken.
            Assert.Equal(Bear.BearState.MOVING, Bear.Instance.bearState);
            Assert.DoesNotContain("[sound] bad", play.Do("click " + WrongPlaces(play)[0], "wait 2.5"));
            Assert.Equal(3, GameAssert.Lives());
            Assert.Equal(2, Asked(play).Length);
            Assert.Contains("[sound] " + Asked(play).Last(), play.Output);
        }
    }
}
