/*
 * Builds the cap1game7 scene: a fairy with two lives and a graph of connection points. Two starts
 * at x -5 each lead to both middles at x 0, and each middle leads to both ends at x 5. Points are
 * made end first, since each point needs its next points to exist.
 */
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game7Scene
    {
        [Scene("cap1game7")]
        public static void Build()
        {
            GameFrame();
            I_FairyStart game = Obj("I_FairyStart").Add<I_FairyStart>();
            game.lifeHud = Lives(2);
            game.goodFXClip = Clip("good");
            game.badFXClip = Clip("bad");
            game._fairy = Obj("fairy", null, -8).Sprite(1).Add<I_Fairy>();
            game._fairy.moveSpeed = 1;

            I_ConnectionPoint end1 = Point("end1", 5, 2.5f, true);
            I_ConnectionPoint end2 = Point("end2", 5, -2.5f, true);
            I_ConnectionPoint middle1 = Point("middle1", 0, 2.5f, false, end1, end2);
            I_ConnectionPoint middle2 = Point("middle2", 0, -2.5f, false, end1, end2);
            game._firstConnectionPoints = new[]
            {
                Point("start1", -5, 2, false, middle1, middle2),
                Point("start2", -5, -2, false, middle1, middle2)
            };
        }

        /// <summary>
        /// A point; one that leads on has an arrow to each next point, sent out to a reference
        /// position 1 unit above or below the straight way there.
        /// </summary>
        private static I_ConnectionPoint Point(string name, float x, float y, bool last, params I_ConnectionPoint[] next)
        {
            I_ConnectionPoint point = Obj(name, null, x, y).Add<I_ConnectionPoint>();
            point.isLastPoint = last;
            point._fadeDuration = 0.2f;
            point._moveDuration = 0.3f;
            point._apearDelay = 0.1f;
            // The arrays filled below line up by index with next: arrow i and reference position i
            // belong to next[i].
            point._referencePoints = next;
            point._referenceArrows = new I_ArrowSequence[next.Length];
            point._referencePositions = new Transform[next.Length];
            for (int i = 0; i < next.Length; i++)
            {
                // For start1 at (-5, 2) and middle1 at (0, 2.5), the halfway point is (-2.5,
                // 2.25), so the first reference sits at (-2.5, 3.25).
                Vector3 way = (point.transform.position + next[i].transform.position) / 2;
                point._referencePositions[i] = Obj(name + ".way" + (i + 1), null, way.x, way.y + (i == 0 ? 1 : -1)).transform;
                GameObject arrow = Obj(name + ".arrow" + (i + 1), null, x, y).Sprite().Clickable();
                // Each arrow starts at its own point with a fully transparent colour, so it stays
                // invisible until that colour changes.
                arrow.GetComponent<SpriteRenderer>().color = Color.clear;
                point._referenceArrows[i] = Sequence<I_ArrowSequence>(arrow, "A", "B", "C", "D", "E", "I");
            }
            return point;
        }
    }
}
