using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game1Scene
    {
        private static readonly string[] Good = { "albina", "avion", "arici" };
        private static readonly string[] Bad = { "minge", "casa", "pisica" };

        [Scene("cap1game1")]
        public static void Build()
        {
            GameFrame();
            GameObject head = Obj("head", null, 0, 3.5f);
            head.Add<A_LetterHeadManager>().headAnimation = head.Add<Animator>();

            var elements = new A_LetterElement[3];
            for (int i = 0; i < elements.Length; i++)
            {
                GameObject shape = Obj("shape" + (i + 1), null, -3 + 3 * i, 0).Clickable(2, 2);
                elements[i] = Sequence<A_LetterElement>(shape, "good", "bad");
                foreach (GameObject set in elements[i].children)
                {
                    ObjectSequence pictures = Sequence<ObjectSequence>(set, set.name == "good" ? Good : Bad);
                    foreach (GameObject picture in pictures.children)
                    {
                        picture.Sprite().Add<_2dxFX_DesintegrationFX>();
                    }
                }
            }
            A_LetterSequence sequence = Obj("A_LetterSequence").Add<A_LetterSequence>().Set("letterElements", elements);

            A_LetterChoose game = Obj("A_LetterChoose").Add<A_LetterChoose>().Set("letterSequence", sequence);
            game.bigStarFX = Effect("bigStar", 0.5f);
            game.lifeHud = Lives();
            game.clips = Clips(Good.Concat(Bad).ToArray());
            game.elementGoodClickClip = Clip("good", 0.5f);
            game.elementBadClickClip = Clip("bad", 0.5f);
        }
    }
}
