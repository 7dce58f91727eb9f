using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game11Scene
    {
        private static readonly string[][] Things =
        {
            new[] { "cheese", "hat", "clock", "boot" },
            new[] { "apple", "ball", "cup", "drum" }
        };

        [Scene("cap1game11")]
        public static void Build()
        {
            Camera camera = GameFrame();
            ParticleSystemCleaner stars = Effect("stars", 0.5f);
            var levels = new MouseLevel[Things.Length];
            for (int l = 0; l < levels.Length; l++)
            {
                GameObject level = l == 0 ? Obj("level1") : Hidden("level" + (l + 1), null, 20 * l, 0);
                var objects = new ClickableObject[Things[l].Length];
                for (int i = 0; i < objects.Length; i++)
                {
                    objects[i] = Obj(Things[l][i], level.transform, -6 + 4 * i, -1).Clickable(2, 2).Add<ClickableObject>()
                        .Set("assignedString", Things[l][i])
                        .Set("moveDuration", 0.3f)
                        .Set("POSITION_Y", 1.5f);
                    objects[i].mouseAnimator = Obj("mouse", objects[i].transform).Add<Animator>();
                }
                levels[l] = level.Add<MouseLevel>().Set("questions", Things[l]).Set("starsFX", stars);
                levels[l].clickableObjects = objects;
                levels[l].levelClips = Clips(System.Array.ConvertAll(Things[l], t => "where is the " + t));
            }

            MouseLevelController controller = Obj("MouseLevelController").Add<MouseLevelController>()
                .Set("_cam", camera.transform)
                .Set("mouseLevels", levels)
                .Set("levelIndex", -1)
                .Set("moveDuration", 0.3f);
            controller.lifeHud = Lives();
            controller.relistenButton = Obj("relisten", camera.transform, -8, -4).Clickable();
            controller.badClips = Clips("no", "try again");
            controller.goodClip = Clip("yes", 0.5f);
            controller.elementBadClip = Clip("wrong");
            controller._mouseClip = Clip("squeak", 0.5f);
        }
    }
}
