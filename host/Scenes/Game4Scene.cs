/*
 * Builds the cap1game4 scene: a hidden main picture and four clickable tiles, each a sequence over
 * the same picture names, are handed to a ClickableObjectGameplayManager, which a
 * ClickableObjectsGameController then drives with lives and sound clips.
 */
using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game4Scene
    {
        private static readonly string[] Pictures = { "apple", "bear", "car", "duck" };

        [Scene("cap1game4")]
        public static void Build()
        {
            GameFrame();
            GameObject picture = Obj("picture");
            // The main picture starts at zero scale, so nothing of it shows until something scales
            // it up.
            picture.transform.localScale = Vector3.zero;
            ObjectSequence main = Sequence<ObjectSequence>(picture, Pictures);

            var tiles = new ClickableObjectSequence[4];
            for (int i = 0; i < tiles.Length; i++)
            {
                // Places the tiles in a 2 by 2 grid: tile1 at (-12, 3), tile2 at (12, 3), tile3 at
                // (-12, -3) and tile4 at (12, -3).
                GameObject tile = Obj("tile" + (i + 1), null, i % 2 == 0 ? -12 : 12, i < 2 ? 3 : -3).Clickable(3, 2);
                tiles[i] = Sequence<ClickableObjectSequence>(tile, Pictures)
                    .Set("overlay", Hidden("overlay", tile.transform))
                    .Set("moveDuration", 0.3f);
            }
            // The char object is a child of the first tile, so it moves along with that tile.
            Obj("char", tiles[0].transform, 1.2f, 0.7f).Clickable(0.5f, 0.5f).Sprite(1);

            var manager = Obj("ClickableObjectGameplayManager").Add<ClickableObjectGameplayManager>()
                .Set("starsFXEffect", Effect("stars", 0.5f))
                .Set("clickableObjects", tiles)
                .Set("mainSpriteObject", main)
                .Set("toAsk", 2);

            var controller = Obj("ClickableObjectsGameController").Add<ClickableObjectsGameController>()
                .Set("lifeHud", Lives());
            controller.clickableManager = manager;
            controller._elementApearClip = Clip("appear");
            controller._elementGoodClickClip = Clip("good");
            controller._elementBadClickClip = Clip("bad");
            controller._elementPickupClip = Clip("pickup");
        }
    }
}
