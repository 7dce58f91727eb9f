using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game2Scene
    {
        private static readonly string[][] Places =
        {
            new[] { "house", "school", "park", "shop" },
            new[] { "farm", "zoo", "beach", "forest" },
            new[] { "market", "library", "church", "station" }
        };

        [Scene("cap1game2")]
        public static void Build()
        {
            GameFrame();
            Obj("AskedQuestions").Add<AskedQuestions>();

            GameObject bear = Obj("bear", null, 0, -3).Sprite(1);
            bear.Add<Bear>().Set("distance", 10f).Set("speed", 0.5f).Set("waitDelay", 0.3f)
                .Set("desintegrationFX", bear.Add<_2dxFX_DesintegrationFX>());

            ObjectSequence sets = Sequence<ObjectSequence>(Obj("sets"), "set1", "set2", "set3");
            for (int s = 0; s < sets.children.Length; s++)
            {
                string[] names = Places[s];
                for (int i = 0; i < names.Length; i++)
                {
                    GameObject shape = Obj(names[i], sets.children[s].transform, -4.5f + 3 * i, 1).Clickable(2, 2);
                    shape.Add<_2dxFX_DesintegrationFX>().Desintegration = 1;
                    ClickableShape clickable = shape.Add<ClickableShape>();
                    clickable.waitDelay = 0.3f;
                    clickable.sortingOrder = 2 + i;
                    clickable.sortingLayerName = "Places";
                }
                SetDefinition set = sets.children[s].Add<SetDefinition>().Set("placeNameArray", names);
                set.setSounds = Clips(names);
            }

            BearGameQuestionManager manager = Obj("BearGameQuestionManager").Add<BearGameQuestionManager>();
            manager.relisteButton = Obj("relisten", null, -6, -3.5f).Clickable();
            manager.lifeHud = Lives();
            manager._elementGoodClickClip = Clip("good", 0.5f);
            manager._elementBadClickClip = Clip("bad", 0.5f);
            manager.Set("setsSequences", sets).Set("toAsk", 3);
        }
    }
}
