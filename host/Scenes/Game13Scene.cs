using EduUtils.Visual;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Game13Scene
    {
        [Scene("cap1game13")]
        public static void Build()
        {
            Camera camera = GameFrame();
            Soccer_TeamMain game = Obj("Soccer_TeamMain").Add<Soccer_TeamMain>();
            game.lifeHud = Lives();
            game.clickClip = Clip("click", 0.2f);
            game.goodClip = Clip("good");
            game.badClip = Clip("bad");
            game._cam = camera.transform;
            game.toAsk = 1;
            game._positions = new[] { Obj("position1", null, 20).transform, Obj("position2", null, 40).transform };

            GameObject round = Hidden("Soccer_TeamController");
            Soccer_TeamController controller = round.Add<Soccer_TeamController>();
            controller.leftTeamPlayers = Players(Obj("left", round.transform, -4, 1.5f).transform, "left", 4);
            controller.rightTeamPlayers = Players(Obj("right", round.transform, 4, 1.5f).transform, "right", 4);
            controller.sittingPlayers = Players(Obj("bench", round.transform, 0, -3.5f).transform, "bench", 3);
            controller.clickableShapes = new[]
            {
                Obj("leftSide", round.transform, -4, -1).Clickable(4, 1).Add<SpriteRenderer>(),
                Obj("rightSide", round.transform, 4, -1).Clickable(4, 1).Add<SpriteRenderer>()
            };
            foreach (SpriteRenderer shape in controller.clickableShapes)
            {
                shape.color = Color.clear;
            }
            controller.Set("checkButton", Obj("check", round.transform, 0, 3.5f).Clickable())
                .Set("splashFX", Effect("splash", 0.5f));
            game.teamController = controller;
        }

        /// <summary>
        /// Hidden players in a row, each showing one of three looks.
        /// </summary>
        private static ObjectSequence[] Players(Transform parent, string name, int count)
        {
            var players = new ObjectSequence[count];
            for (int i = 0; i < count; i++)
            {
                GameObject player = Hidden(name + (i + 1), parent, 1.5f * i - 0.75f * (count - 1)).Sprite().Clickable();
                players[i] = Sequence<ObjectSequence>(player, "look1", "look2", "look3");
                players[i].startRandom = true;
            }
            return players;
        }
    }
}
