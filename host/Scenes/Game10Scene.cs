using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game10Scene
    {
        [Scene("cap1game10")]
        public static void Build()
        {
            GameFrame();
            LeafGameMain main = Obj("LeafGameMain").Add<LeafGameMain>();
            main.lifeHud = Lives();
            main._elementClickClip = Clip("click", 0.5f);
            main._elementPickupClip = Clip("pickup", 0.5f);

            GameObject leafPrefab = Prefab("Leaf");
            ObjectSequence leaves = Sequence<ObjectSequence>(Obj("leaves", leafPrefab.transform), "leaf");
            GameObject leaf = leaves.children[0].Clickable().Sprite();
            ObjectSequence letters = Sequence<ObjectSequence>(Obj("letter", leaf.transform), "T", "A", "M");
            foreach (GameObject letter in letters.children)
            {
                letter.Sprite(1);
            }
            Desintegration(0, leaf);
            Desintegration(0, letters.children);
            Leaf leafScript = leafPrefab.Add<Leaf>()
                .Set("leafLetterSequence", letters).Set("leafSequence", leaves)
                .Set("moveDuration", 5f).Set("jumpPower", 1f).Set("jumpDuration", 0.5f);

            main.leafSpawner = Obj("LeafSpawner").Add<LeafSpawner>()
                .Set("leafPrefab", leafScript)
                .Set("destinationTransforms", new[] { Obj("left", null, -6, -5).transform, Obj("right", null, 6, -5).transform })
                .Set("leafBasket", Obj("basket", null, 0, -4).transform)
                .Set("leafeEffect", Effect("leafFX", 0.5f))
                .Set("max_T_LettersToCollect", 3).Set("spawnDelay", 0.5f).Set("maxLeafsCount", 4)
                .Set("max_T_LetterCount", 2).Set("RANDOM_X_LIMIT", 6f).Set("LEAF_SPAWN_Y", 4f);
        }
    }
}
