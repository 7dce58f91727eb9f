/*
 * Builds the cap1game6 scene: three colour cans that ride with the camera and two gardens of four
 * flowers, the second hidden at first, all handed to a FlowerMembership. Each can slides up into
 * view with a tween whose end calls the can's OnTweenComplete. Each flower carries a paused fade
 * tween and a Flower component naming its kind.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game6Scene
    {
        [Scene("cap1game6")]
        public static void Build()
        {
            Camera camera = GameFrame();
            FlowerMembership game = Obj("FlowerMembership").Add<FlowerMembership>();
            game.lifeHud = Lives();
            game.goodFXClip = Clip("good");
            game.badFXClip = Clip("bad");
            game.cam = camera.transform;
            // The cans are children of the camera, at x -3, 0 and 3.
            game.cans = new[] { Can("red", camera.transform, -3), Can("blue", camera.transform, 0), Can("yellow", camera.transform, 3) };
            game.gardens = new[]
            {
                Garden(Obj("garden1"), 0, "red", "blue", "yellow", "red"),
                Garden(Hidden("garden2", null, 20), 1, "blue", "yellow", "red", "blue")
            };
        }

        private static CanHolder Can(string kind, Transform cam, float x)
        {
            GameObject go = Obj(kind, cam).Sprite().Clickable();
            // Starts the can below view at y -8; the intro tween below lifts it to y -3.5 over 0.5
            // s, keeping x and the depth of 10.
            go.transform.localPosition = new Vector3(x, -8, 10);
            Hidden("water", go.transform);
            CanHolder can = go.Add<CanHolder>();
            can.charName = kind;
            can.rotation = 30;
            can.offset_X = 1;
            can.offset_Y = 1.5f;
            can.time = 0.3f;
            can.distance = 5;
            DOTweenAnimation intro = go.Add<DOTweenAnimation>();
            intro.animationType = DOTweenAnimationType.LocalMove;
            intro.endValueV3 = new Vector3(x, -3.5f, 10);
            intro.duration = 0.5f;
            intro.onComplete.AddListener(can.OnTweenComplete);
            return can;
        }

        /// <summary>
        /// Two sections of two flowers, of the kinds given in order.
        /// </summary>
        private static GardenFlower Garden(GameObject go, float offset, params string[] kinds)
        {
            GardenFlower garden = go.Add<GardenFlower>();
            garden.toAsk = 1;
            garden.offset_x = offset;
            garden.gardenFlowersArray = new MultidimensionalFlowerArray[2];
            for (int s = 0; s < 2; s++)
            {
                garden.gardenFlowersArray[s] = new MultidimensionalFlowerArray(2);
                for (int i = 0; i < 2; i++)
                {
                    // The flower index 2*s+i runs 0..3, so kinds needs at least four entries; the
                    // flowers' x values are -4.5, -1.5, 1.5 and 4.5 in that order.
                    GameObject flower = Obj(kinds[2 * s + i], go.transform, -4.5f + 3 * (2 * s + i), 1).Sprite();
                    DOTweenAnimation blink = flower.Add<DOTweenAnimation>();
                    blink.animationType = DOTweenAnimationType.Fade;
                    blink.endValueFloat = 0.3f;
                    blink.duration = 0.5f;
                    // The tween does not play on start; the fade to 0.3 alpha runs only when
                    // something plays it.
                    blink.autoPlay = false;
                    garden.gardenFlowersArray[s].elements[i] = flower.Add<Flower>();
                    garden.gardenFlowersArray[s].elements[i].membershipName = kinds[2 * s + i];
                }
            }
            return garden;
        }
    }
}
