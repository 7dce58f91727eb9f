/*
 * Builds the cap1game8 scene: eight jars in a row and three clickable crates, each a sequence over
 * the same four fruits, are wired into a JarFruitManager with lives, clips and a stars effect.
 */
using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game8Scene
    {
        private static readonly string[] Fruits = { "apple", "pear", "plum", "cherry" };

        [Scene("cap1game8")]
        public static void Build()
        {
            GameFrame();
            JarFruitManager manager = Obj("JarFruitManager").Add<JarFruitManager>();
            manager.lifeHud = Lives();
            manager._elementClickClip = Clip("click", 0.5f);
            manager._elementPickupClip = Clip("pickup", 0.5f);
            manager.starsFX = Effect("stars", 0.5f);
            manager.sequenceLevelCount = new[] { 2, 3, 3 };

            manager.jarSequences = new JarSequence[8];
            for (int i = 0; i < manager.jarSequences.Length; i++)
            {
                // The jars sit at x -7, -5, ..., 7, two units apart, at y 2.
                JarSequence jar = Sequence<JarSequence>(Obj("jar" + (i + 1), null, -7 + 2 * i, 2), Fruits);
                // Each jar gets two extra children after the fruits, empty and final, giving six
                // children in all.
                jar.children = Append(jar.children, Obj("empty", jar.transform), Obj("final", jar.transform));
                Desintegration(1, jar.children);
                manager.jarSequences[i] = jar;
            }

            manager.crates = new ClickableCrate[3];
            for (int i = 0; i < manager.crates.Length; i++)
            {
                // The crates sit at x -4, 0 and 4.
                manager.crates[i] = Sequence<ClickableCrate>(Obj("crate" + (i + 1), null, -4 + 4 * i, -2.5f).Clickable(2, 2), Fruits);
            }
        }

        /// <summary>
        /// Returns a new array of first followed by more; neither input array is changed.
        /// </summary>
        private static GameObject[] Append(GameObject[] first, params GameObject[] more)
        {
            var all = new GameObject[first.Length + more.Length];
            first.CopyTo(all, 0);
            more.CopyTo(all, first.Length);
            return all;
        }
    }
}
