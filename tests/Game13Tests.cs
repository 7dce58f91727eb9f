/*
 * Plays cap1game13 through Play. Each round shows two teams of ObjectSequence players and a bench.
 * Round finds the current Soccer_TeamController, and Active counts players whose game objects are
 * active. LeftIsShort and ShortTeam compare the two teams' active counts on every call, so a tie
 * treats the right team as short. The tests click a side, bench players and check, then follow
 * sounds, lives, the camera and the outro.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game13Tests
    {
        private static Soccer_TeamController Round()
        {
            return Object.FindObjectOfType<Soccer_TeamController>();
        }

        private static int Active(ObjectSequence[] players)
        {
            return players.Count(p => p.gameObject.activeSelf);
        }

        private static bool LeftIsShort()
        {
            return Active(Round().leftTeamPlayers) < Active(Round().rightTeamPlayers);
        }

        private static ObjectSequence[] ShortTeam()
        {
            return LeftIsShort() ? Round().leftTeamPlayers : Round().rightTeamPlayers;
        }

        [Fact]
        public void EvenedTeamsSplashAndTheLastRoundWins()
        {
            using var play = new Play("cap1game13");
            play.Do("wait 0.5");
            for (int round = 0; round < 2; round++)
            {
                // At the start of each round the short team has one active player. Picking its
                // side gives a good sound, and three bench players are then active.
                Assert.Equal(1, Active(ShortTeam()));
                Assert.Contains("[sound] good", play.Do("click " + (LeftIsShort() ? "leftSide" : "rightSide")));
                Assert.Equal(3, Active(Round().sittingPlayers));
                // Three bench clicks move each of those players to the short team, which gives it
                // four. Check then reports the match done and shows one particle cleaner.
                play.Do("click bench1", "click bench2", "click bench3");
                Assert.Equal(4, Active(ShortTeam()));
                Assert.Contains("MATCH DONE!", play.Do("click check"));
                Assert.Single(Object.FindObjectsOfType<ParticleSystemCleaner>());
                // After 3 s, the first round has moved the camera to x 20 and leaves a single
                // controller. The second round ends in the outro with the win video.
                play.Do("wait 3");
                if (round == 0)
                {
                    Assert.Equal(20f, Camera.main.transform.position.x, 3);
                    Assert.Single(Object.FindObjectsOfType<Soccer_TeamController>());
                }
                else
                {
                    GameAssert.EndsWithOutro(play, "c1o13g.mp4");
                }
            }
        }

        [Fact]
        public void TheFullSideAndAnUnevenCheckCostALifeAndTheLastEndsTheGame()
        {
            using var play = new Play("cap1game13");
            play.Do("wait 0.5");
            // Picks the side that is not short, which the game answers with a bad sound.
            string full = LeftIsShort() ? "rightSide" : "leftSide";
            Assert.Contains("[sound] bad", play.Do("click " + full));
            // Clicking that side again finds no such target, so it is no longer clickable after
            // the choice.
            Assert.Contains("Nothing to click named " + full, play.Do("click " + full));
            Assert.Equal(2, GameAssert.Lives());
            // A check with uneven teams costs another life, and a second check ends the game with
            // the lose video within 0.5 s.
            Assert.Contains("[sound] bad", play.Do("click check"));
            Assert.Equal(1, GameAssert.Lives());
            play.Do("click check", "wait 0.5");
            GameAssert.EndsWithOutro(play, "c1o13b.mp4");
        }

        [Fact]
        public void BenchPlayersJoinTheShortTeamAndGoBackWithTheirLooks()
        {
            using var play = new Play("cap1game13");
            play.Do("wait 0.5");
            play.Do("click " + (LeftIsShort() ? "leftSide" : "rightSide"));
            // The first bench player, its current look index and the short team's active players
            // are recorded, so the player who joins can be found afterwards.
            ObjectSequence bench = Round().sittingPlayers[0];
            int look = bench.CurrentChildIndex;
            ObjectSequence[] before = ShortTeam().Where(p => p.gameObject.activeSelf).ToArray();
            // The click hides the bench player and activates exactly one new short-team player
            // wearing the same look.
            Assert.Contains("[sound] click", play.Do("click " + bench.name));
            Assert.False(bench.gameObject.activeSelf);
            ObjectSequence joined = ShortTeam().Single(p => p.gameObject.activeSelf && !before.Contains(p));
            Assert.Equal(look, joined.CurrentChildIndex);

            // Clicking the joined player sends it back: it hides, and the bench player reappears
            // with its look kept.
            play.Do("click " + joined.name);
            Assert.False(joined.gameObject.activeSelf);
            Assert.True(bench.gameObject.activeSelf);
            Assert.Equal(look, bench.CurrentChildIndex);
        }
    }
}
