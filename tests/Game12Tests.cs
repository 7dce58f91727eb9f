/*
 * Plays cap1game12 through Play. A spawned element carries a letter toward crates, and clicking a
 * crate opens or closes it. Crates and Letter read the crates and the spawned element's letter
 * again on every use, so after a round they see the new element. Crate(right) names the first
 * crate whose CrateLetter matches the letter when right is true, or differs from it when right is
 * false. PositionOf looks up a crate's position by its name.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Game12Tests
    {
        private static S_Crate[] Crates => Object.FindObjectOfType<S_CrateController>().Crates;

        private static string Letter => Object.FindObjectOfType<S_ElementSpawner>().SpawnedElement.AtachedLetter;

        private static string Crate(bool right)
        {
            // First throws if no crate fits; for example, Crate(false) needs at least one crate
            // whose CrateLetter differs from the current letter.
            return Crates.First(c => (c.CrateLetter == Letter) == right).name;
        }

        private static Vector3 PositionOf(string crate)
        {
            return Crates.First(c => c.name == crate).transform.position;
        }

        [Fact]
        public void PuttingEachLetterInItsCrateWins()
        {
            using var play = new Play("cap1game12");
            string output = "";
            for (int round = 0; round < 3; round++)
            {
                // Each round opens the right crate after 0.2 s, then polls in 0.1 s steps, for up
                // to 7 s, until a particle cleaner appears.
                output += play.Do("wait 0.2", "click " + Crate(true));
                for (int i = 0; i < 70 && Object.FindObjectOfType<ParticleSystemCleaner>() == null; i++)
                {
                    output += play.Do("wait 0.1");
                }
                Assert.NotNull(Object.FindObjectOfType<ParticleSystemCleaner>());
                output += play.Do("wait 0.6");
            }
            // Splitting on the marker gives one more piece than there are matches, so three good
            // sounds give a length of 4.
            Assert.Equal(3, output.Split("[sound] good").Length - 1);
            GameAssert.EndsWithOutro(play, "c1o12g.mp4");
        }

        [Fact]
        public void ALetterPastAWrongOpenCrateCostsALifeAndTheLastLifeLosesTheGame()
        {
            using var play = new Play("cap1game12");
            // The element and the wrong crate's position are captured before any command runs, so
            // the later checks refer to this element and this crate.
            S_Element element = Object.FindObjectOfType<S_ElementSpawner>().SpawnedElement;
            Vector3 wrong = PositionOf(Crate(false));
            // About 6 s with a wrong crate open gives a bad sound and no good one. The element is
            // not at that crate's position, and one life is gone.
            string output = play.Do("wait 0.2", "click " + Crate(false), "wait 5.9");
            Assert.Contains("[sound] bad", output);
            Assert.DoesNotContain("[sound] good", output);
            Assert.NotEqual(wrong, element.transform.position);
            Assert.Equal(2, GameAssert.Lives());

            // A further 12.1 s lets the remaining lives run out, and the lose video plays.
            Assert.Contains("Playing video c1o12b.mp4", play.Do("wait 12.1"));
        }

        [Fact]
        public void ACrateClickOpensItsDoorAndClosesTheOthersAndRelistenRepeatsTheLetter()
        {
            using var play = new Play("cap1game12");
            // Opening a crate plays the crate sound and turns its door to 90 degrees about z
            // within 0.3 s.
            Assert.Contains("[sound] crate", play.Do("click crate1", "wait 0.3"));
            Assert.True(Crates[0].isOpen);
            Assert.Equal(90f, Crates[0]._atachedDoor.eulerAngles.z, 3);

            // Opening another crate closes the first one, whose door returns to 0. A second click
            // on an open crate closes it.
            play.Do("click crate2", "wait 0.3");
            Assert.False(Crates[0].isOpen);
            Assert.Equal(0f, Crates[0]._atachedDoor.eulerAngles.z, 3);
            Assert.True(Crates[1].isOpen);
            play.Do("click crate2", "wait 0.3");
            Assert.False(Crates[1].isOpen);

            // The spoken name is the current child of the current child of the spawned element;
            // relisten after 0.2 s repeats it.
            string name = Object.FindObjectOfType<S_ElementSpawner>().SpawnedElement.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name;
            Assert.Contains("[sound] " + name, play.Do("wait 0.2", "click relisten"));
        }
    }
}
