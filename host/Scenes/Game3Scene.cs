using DG.Tweening;
using DG.Tweening.Core;
using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game3Scene
    {
        private static readonly string[] Shelf = { "tomato", "cheese", "sausage", "honey", "banana", "chocolate", "jam" };
        private static readonly string[] Unhealthy = { "sausage", "chocolate", "jam" };

        [Scene("cap1game3")]
        public static void Build()
        {
            GameFrame();
            ObjectSequence kids = Sequence<ObjectSequence>(Obj("kids", null, -6, -1), "kidsSB", "kids");
            foreach (GameObject group in kids.children)
            {
                Sequence<ObjectSequence>(group, "kid1", "kid2");
            }

            ObjectSequence food = Sequence<ObjectSequence>(Obj("food", null, 0, -0.5f), "pizza", "pancake");
            Dishes(food.children[0], "tomato cheese", "sausage cheese");
            Dishes(food.children[1], "honey banana", "chocolate jam", "banana chocolate");

            var products = new BubuKitchener_ClickableProduct[Shelf.Length];
            for (int i = 0; i < Shelf.Length; i++)
            {
                GameObject product = Obj(Shelf[i], null, -6 + 2 * i, 2.5f).Clickable(1.5f, 1.5f);
                Tweening(product, new Vector3(-6 + 2 * i, 2.7f, 0), false);
                products[i] = product.Add<BubuKitchener_ClickableProduct>();
            }

            GameObject bubu = Obj("bubu", null, 5, -1);
            Tweening(Obj("arm", bubu.transform), new Vector3(-1, 0, 0), false);
            bubu.Add<BubuKitchener_BubuController>().Set("armAnimation", bubu.GetComponentInChildren<DOTweenAnimation>())
                .bubuFaceSequence = Sequence<ObjectSequence>(Obj("face", bubu.transform), "frown", "neutral", "smile");

            GameObject screen = Hidden("sanityScreen");
            Tweening(Obj("panel", screen.transform, 0, -5), Vector3.zero, true);
            GameObject plate = Obj("plate", screen.transform, 0, -5);
            Tweening(plate, new Vector3(0, -1, 0), true);
            GameObject[] hands = { Obj("healthyHand", screen.transform, -3, -3), Obj("unhealthyHand", screen.transform, 3, -3) };
            foreach (GameObject hand in hands)
            {
                hand.Add<PolygonCollider2D>();
            }
            var checker = screen.Add<BubuKitchener_ProductsSanityScreenChecker>()
                .Set("splashFX", Effect("splash", 0.3f)).Set("hands", hands).Set("plate", plate.transform);

            BubuKitchener_LevelGenerator generator = Obj("levelGenerator").Add<BubuKitchener_LevelGenerator>()
                .Set("sanityScreen", checker).Set("productRemoveFX", Effect("removeFX", 0.3f)).Set("foodTypeSeqeunce", food)
                .Set("clickableProducts", products).Set("awaitDelay", 0.3f).Set("toAsk", 5);

            BubuKitchenerMain main = Obj("BubuKitchenerMain").Add<BubuKitchenerMain>();
            main.kids = kids;
            main.relistenButton = Obj("relisten", null, -6, -3.5f).Clickable();
            main.clips = new[] { Voices("SB_pizza1", "pizza2"), Voices("pancake1", "SB_pancake2", "pancake3") };
            main.lifeHud = Lives();
            main.elementGoodClip = Clip("good", 0.5f);
            main.elementBadClip = Clip("bad", 0.5f);
            main.Set("bk__levelGenerator", generator);
        }

        /// <summary>
        /// One set a dish, each set its two ingredients, hidden until found.
        /// </summary>
        private static void Dishes(GameObject dish, params string[] sets)
        {
            var children = new GameObject[sets.Length];
            for (int s = 0; s < sets.Length; s++)
            {
                children[s] = Obj(dish.name + (s + 1), dish.transform);
                children[s].SetActive(s == 0);
                foreach (string ingredient in sets[s].Split(' '))
                {
                    Hidden(ingredient, children[s].transform).Sprite().Add<BubuKitchener_ProductID>()
                        .itsHealthy = System.Array.IndexOf(Unhealthy, ingredient) < 0;
                }
            }
            dish.Add<ObjectSequence>().children = children;
        }

        private static void Tweening(GameObject go, Vector3 to, bool autoPlay)
        {
            DOTweenAnimation animation = go.Add<DOTweenAnimation>();
            animation.animationType = DOTweenAnimationType.LocalMove;
            animation.endValueV3 = to;
            animation.duration = 0.2f;
            animation.autoPlay = autoPlay;
        }

        private static MultidimensionalAudioClipArray Voices(params string[] names)
        {
            return new MultidimensionalAudioClipArray(0) { elements = Clips(names) };
        }
    }
}
