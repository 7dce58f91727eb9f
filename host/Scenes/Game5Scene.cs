/*
 * Builds the cap1game5 scene: five clickable elements in a row, each holding a bad and a good
 * picture sequence with a point above it, are wired into a FairySort that a FairySortMain drives.
 */
using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game5Scene
    {
        [Scene("cap1game5")]
        public static void Build()
        {
            GameFrame();
            var points = new Transform[5];
            var elements = new FairyElement[5];
            for (int i = 0; i < elements.Length; i++)
            {
                // x runs -5, -2.5, 0, 2.5, 5; each point sits above its element, the point at y -2
                // and the element at y -8.
                float x = -5 + 2.5f * i;
                points[i] = Obj("point" + (i + 1), null, x, -2).transform;
                GameObject element = Obj("element" + (i + 1), null, x, -8).Clickable(1.5f, 1.5f);
                elements[i] = Sequence<FairyElement>(element, "bad", "good");
                // children[0] gets the bad pictures and children[1] the good ones, following the
                // "bad", "good" name order given just above.
                Pictures(elements[i].children[0], "stone", "boot", "cup");
                Pictures(elements[i].children[1], "flower", "star", "heart");
                Obj("glow", element.transform);
            }

            FairySort sort = Obj("FairySort").Add<FairySort>()
                .Set("moveDuration", 0.3f)
                .Set("fairyAnimator", Obj("fairy", null, -6, 3).Add<Animator>())
                .Set("points", points)
                .Set("targetToMove", Obj("basket", null, 6, 3).transform)
                .Set("elementsSequence", elements);

            FairySortMain main = Obj("FairySortMain").Add<FairySortMain>();
            main.lifeHud = Lives();
            main._elementClips = Clips("elements", "collect", "tap");
            main.fairySort = sort;
        }

        /// <summary>
        /// Makes go a sequence of the named pictures and gives each of its children a sprite.
        /// </summary>
        private static void Pictures(GameObject go, params string[] names)
        {
            foreach (GameObject picture in Sequence<ObjectSequence>(go, names).children)
            {
                picture.Sprite();
            }
        }
    }
}
