/*
 * Builds the cap1game9 scene. A fruit prefab holds a bad and a good picture sequence and is
 * spawned by an L_LetterSequenceSpawner toward a clickable basket or bubu. An L_LetterChoose game
 * gets a relisten button, one clip per fruit, lives and four questions.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game9Scene
    {
        private static readonly string[] Good = { "lamaie", "lubenita", "litchi" };
        private static readonly string[] Bad = { "mar", "para", "banana" };

        [Scene("cap1game9")]
        public static void Build()
        {
            GameFrame();
            GameObject basket = Obj("basket", null, -4, -2).Clickable(2, 2);
            Obj("basketInside", basket.transform);
            GameObject bubu = Obj("bubu", null, 4, -2).Clickable(2, 2);
            Obj("mouth", bubu.transform, 0, 0.5f);
            // The bubu gets an animator, and a BubuController pointed at that animator with a 0.5
            // s delay.
            bubu.Add<BubuController>().Set("bubuAnimation", bubu.Add<Animator>()).Set("animationDelay", 0.5f);

            GameObject fruit = Prefab("fruit");
            L_FruitElementSequence element = Sequence<L_FruitElementSequence>(fruit, "bad", "good");
            ObjectSequence bad = Sequence<ObjectSequence>(element.children[0], Bad);
            ObjectSequence good = Sequence<ObjectSequence>(element.children[1], Good);
            // This list puts good first, the reverse of the children order, where bad is index 0.
            element.Set("elementChildSequences", new[] { good, bad }).Set("moveDuration", 0.3f);
            element.start_y = 5;
            element.end_y = 1;

            L_LetterSequenceSpawner spawner = Obj("L_LetterSequenceSpawner").Add<L_LetterSequenceSpawner>()
                .Set("clickableElements", new[] { basket, bubu })
                .Set("letterElementPrefab", element);

            L_LetterChoose game = Obj("L_LetterChoose").Add<L_LetterChoose>();
            game.relistenButton = Obj("relisten", null, -6, 3).Clickable();
            // Makes six clips, the good fruits first and then the bad ones, in array order.
            game.clips = Clips(Good.Concat(Bad).ToArray());
            game.lifeHud = Lives();
            game.elementGoodClip = Clip("good", 0.5f);
            game.elementBadClip = Clip("bad", 0.5f);
            game._letterSpawner = spawner;
            game.toAsk = 4;
        }
    }
}
