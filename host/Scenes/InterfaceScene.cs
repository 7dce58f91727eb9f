/*
 * Builds the Interface scene: a hidden buy box, an intro button and fourteen game buttons in a
 * grid, and three bottom buttons. All of them sit under an InterfaceClickableObjectsManager that
 * holds the sounds, volumes, scale settings and hover animation settings.
 */
using DG.Tweening;
using Scripts.Interface;
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
    public static class InterfaceScene
    {
        [Scene("Interface")]
        public static void Build()
        {
            MainCamera();
            GameObject buyBox = Hidden("buybox", null, 0, 0).Clickable(6, 4);
            Obj("MainInterface").Add<MainInterface>().buyBox = buyBox;

            InterfaceClickableObjectsManager manager = Obj("InterfaceClickableObjectsManager").Add<InterfaceClickableObjectsManager>();
            manager.enterFXClip = Clip("enter", 0.5f);
            manager.clickFXClip = Clip("click", 0.5f);
            manager.backgroundClip = Clip("background", 30f);
            manager.onLoadClip = Clip("load", 2f);
            manager.backgroundVolume = 0.3f;
            manager.buttonMouseEnterVolume = 0.8f;
            manager.onLoadSoundclipVolume = 1f;
            manager.occurrenceType = InterfaceClickableObjectsManager.OccurrenceType.SCALE;
            manager.easeType = Ease.OutBounce;
            manager.scaleDuration = 0.5f;
            manager.rotation = 5f;
            manager.defaultY_position = -4.2f;
            manager.hoverY_position = -3.8f;
            manager.hoverAnimationSpeed = 0.3f;

            for (int i = 0; i <= 14; i++)
            {
                // Places five buttons per row: x = -6 + 3*(i % 5) and y = 3 - 2.5*(i / 5) with
                // integer division, so i 7 (game7) lands at (0, 0.5) and i 14 at (6, -2).
                GameObject button = Obj(i == 0 ? "intro" : "game" + i, null, -6 + 3 * (i % 5), 3 - 2.5f * (i / 5)).Clickable(2, 2);
                // Only the intro button gets a UI Button; the game buttons get a sprite instead.
                if (i == 0)
                {
                    button.Add<Button>();
                }
                else
                {
                    button.Sprite();
                }
                // The shine effect is added switched off.
                button.Add<_2dxFX_Shiny_Reflect>().enabled = false;
                button.Add<InterfaceClickableButton>();
                button.Add<GameButton>();
            }

            // The bottom buttons sit at y -4.2, the manager's default y; the hover y is -3.8.
            GameObject settings = Obj("settings", null, -4, -4.2f).Clickable();
            settings.Add<_2dxFX_Shiny_Reflect>().enabled = false;
            GameObject contents = Obj("cuprins", null, 0, -4.2f).Clickable();
            // For contents the shine goes on a child object, not on the button itself.
            Obj("shine", contents.transform).Add<_2dxFX_Shiny_Reflect>().enabled = false;
            GameObject parents = Obj("parinti", null, 4, -4.2f).Clickable();
            parents.Add<_2dxFX_Shiny_Reflect>().enabled = false;
            manager.hoverableBottomButtons = new[] { settings, contents, parents };
        }
    }
}
