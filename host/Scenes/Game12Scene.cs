using System.Linq;
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game12Scene
    {
        private static readonly string[] Letters = { "m", "l", "t", "a", "s" };

        [Scene("cap1game12")]
        public static void Build()
        {
            GameFrame();
            var crates = new S_Crate[3];
            for (int i = 0; i < crates.Length; i++)
            {
                GameObject crate = Obj("crate" + (i + 1), null, 4 - 4 * i, -2.5f).Clickable(1.5f, 1.5f);
                Obj("wall", crate.transform, 0, 1.2f).Clickable(1, 0.5f).tag = "wall";
                crates[i] = crate.Add<S_Crate>();
                crates[i]._atachedDoor = Obj("door", crate.transform, 0, 0.75f).transform;
                crates[i].atachedSequence = Sequence<ObjectSequence>(Obj("letters", crate.transform), Letters);
                crates[i]._rotation = 90;
                crates[i]._duration = 0.2f;
            }
            S_CrateController controller = Obj("S_CrateController").Add<S_CrateController>();
            controller._crates = crates;

            S_Element element = Sequence<S_Element>(Prefab("S_Element").Clickable(), Letters).Set("_speed", 6f).Set("moveType", Ease.Linear);
            foreach (GameObject group in element.children)
            {
                ObjectSequence words = Sequence<ObjectSequence>(group, group.name.ToUpper(), group.name);
                words.startRandom = true;
                foreach (GameObject word in words.children)
                {
                    word.Add<S_Letter>()._atachedLetter = group.name;
                }
                Desintegration(0, words.children);
            }

            S_ElementSpawner spawner = Obj("S_ElementSpawner").Add<S_ElementSpawner>();
            spawner.pathController = Obj("S_PathController").Add<S_PathController>();
            spawner.crateController = controller;
            spawner.bigStarsFX = Effect("stars", 0.5f);
            spawner.elementPrefab = element;
            spawner.spawnPoint = Obj("spawn", null, 6.5f, 4.5f).transform;
            spawner.elementsToAsk = 3;

            S_LetterMain main = Obj("S_LetterMain").Add<S_LetterMain>();
            main.lifeHud = Lives();
            main.relistenButton = Obj("relisten", null, -7, 3).Clickable();
            main.crateController = controller;
            main.spawner = spawner;
            main.elementsClips = Clips(Letters.SelectMany(l => new[] { l.ToUpper(), l }).ToArray());
            main.crateClickFXClip = Clip("crate", 0.3f);
            main.crateGoodFXClip = Clip("good", 0.5f);
            main.crateBadFXClip = Clip("bad", 0.5f);
        }
    }
}
