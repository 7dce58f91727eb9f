using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game14Scene
    {
        private static readonly string[] Words = { "cal", "mere", "banana", "elicopter" };

        [Scene("cap1game14")]
        public static void Build()
        {
            GameFrame();
            GameObject word = Prefab("word");
            VowelsElement element = Sequence<VowelsElement>(word, Words);
            foreach (GameObject child in element.children)
            {
                child.Sprite().Add<_2dxFX_DesintegrationFX>();
            }
            element.Set("particle", Obj("particle", word.transform)).Set("elementMoveDuration", 0.3f);

            var wands = new VowelsWandEventListener[4];
            for (int i = 0; i < wands.Length; i++)
            {
                wands[i] = Obj("wand" + (i + 1), null, -4.5f + 3 * i, -6).Clickable(2, 2).Add<VowelsWandEventListener>()
                    .Set("wandNumber", i + 1).Set("Y_POSITION", -2.5f).Set("moveDuration", 0.3f);
            }
            VowelsSpawner spawner = Obj("VowelsSpawner").Add<VowelsSpawner>()
                .Set("vowelsElementPrefab", element).Set("wands", wands)
                .Set("ELEMENT_SPAWN_Y", 6f).Set("ELEMENT_SCREEN_Y", 1.5f).Set("toAsk", 3);

            VowelsCountMain game = Obj("VowelsCountMain").Add<VowelsCountMain>();
            game.lifeHud = Lives();
            game.clips = Clips(Words);
            game.elementGoodClip = Clip("good", 0.5f);
            game.elementBadClip = Clip("bad", 0.5f);
            game.relistenButton = Obj("relisten", null, -6, 3).Clickable();
            game.vowelsSpanwer = spawner;
            game.elfSequence = Sequence<ObjectSequence>(Obj("elf", null, 6, 0), "elfWaiting", "elfHappy");
        }
    }
}
