using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Does Unity's part: loads a scene, runs frames in game time and turns typed commands into mouse
    /// input. What the engine prints is what a player sees and hears.
    /// </summary>
    public class GameHost
    {
        public GameHost(string scene)
        {
            Scenes.RegisterAll();
            DOTween.KillAll();
            Input.SetMouse(Vector3.zero, false);
            SceneManager.LoadNow(scene);
            Engine.Frame();
        }

        /// <summary>
        /// Runs one command: look, click N|name, hover N|name, wait SECONDS. Returns false for quit.
        /// </summary>
        public bool Execute(string line)
        {
            string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string argument = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts.Length == 0 ? "" : parts[0])
            {
                case "":
                    return true;
                case "quit":
                    return false;
                case "look":
                    Look();
                    break;
                case "click":
                    Click(argument);
                    break;
                case "hover":
                    Hover(argument);
                    break;
                case "wait":
                    Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                default:
                    Console.WriteLine("Commands: look, click N|name, hover N|name, wait SECONDS, quit");
                    break;
            }
            return true;
        }

        public void Wait(float seconds)
        {
            for (int i = Mathf.FloorToInt(seconds * 60 + 0.5f); i > 0; i--)
            {
                Engine.Frame();
            }
        }

        /// <summary>
        /// The active objects a click can reach: enabled colliders and UI buttons.
        /// </summary>
        public List<Component> Targets()
        {
            return UnityEngine.Object.FindObjectsOfType<Component>()
                .Where(c => c is Collider2D collider && collider.enabled || c is Button button && button.enabled)
                .GroupBy(c => c.gameObject).Select(g => g.First()).ToList();
        }

        public void Look()
        {
            List<Component> targets = Targets();
            for (int i = 0; i < targets.Count; i++)
            {
                string[] children = targets[i].GetComponentsInChildren<ObjectSequence>()
                    .Where(s => s.CurrentChild != null).Select(s => s.CurrentChild.name).ToArray();
                string shown = children.Length > 0 ? " showing " + string.Join(" ", children) : "";
                Console.WriteLine((i + 1) + ". " + targets[i].name + " " + targets[i].transform.position + shown);
            }
            foreach (ObjectSequence sequence in UnityEngine.Object.FindObjectsOfType<ObjectSequence>())
            {
                bool held = Ancestors(sequence.transform).Any(t => targets.Any(c => c.gameObject == t.gameObject));
                bool nested = Ancestors(sequence.transform.parent).Any(t => t.GetComponent<ObjectSequence>() != null);
                if (!held && !nested)
                {
                    string[] children = sequence.children.Where(Seen).Select(c => c.name).ToArray();
                    Console.WriteLine(sequence.name + " " + sequence.transform.position + " showing " + string.Join(" ", children));
                }
            }
            LifeHUD lives = UnityEngine.Object.FindObjectOfType<LifeHUD>();
            if (lives != null)
            {
                Console.WriteLine("lives " + Lives(lives));
            }
        }

        public static int Lives(LifeHUD hud)
        {
            return hud.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
        }

        /// <summary>
        /// A child a player can see: active, and not dissolved (a dissolve effect at 0.5 or more hides it).
        /// </summary>
        private static bool Seen(GameObject child)
        {
            if (child == null || !child.activeInHierarchy)
            {
                return false;
            }
            _2dxFX_DesintegrationFX dissolve = child.GetComponent<_2dxFX_DesintegrationFX>();
            return dissolve == null || dissolve.Desintegration < 0.5f;
        }

        private static IEnumerable<Transform> Ancestors(Transform transform)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                yield return t;
            }
        }

        public void Click(string target)
        {
            Component component = Find(target);
            if (component == null)
            {
                return;
            }
            Vector3 point = ScreenPoint(component);
            Input.SetMouse(point, true);
            Engine.Frame();
            Input.SetMouse(point, false);
            Button button = component.GetComponent<Button>();
            if (button != null && button.isActiveAndEnabled)
            {
                button.onClick.Invoke();
            }
            Engine.Frame();
        }

        public void Hover(string target)
        {
            Component component = Find(target);
            if (component != null)
            {
                Input.SetMouse(ScreenPoint(component), false);
                Engine.Frame();
            }
        }

        private Component Find(string target)
        {
            List<Component> targets = Targets();
            Component found = int.TryParse(target, out int number) && number >= 1 && number <= targets.Count
                ? targets[number - 1]
                : targets.FirstOrDefault(c => c.name == target);
            if (found == null)
            {
                Console.WriteLine("Nothing to click named " + target);
            }
            return found;
        }

        private static Vector3 ScreenPoint(Component target)
        {
            Vector3 world = target is Collider2D collider ? collider.center : target.transform.position;
            Camera camera = Camera.main;
            return camera == null ? world : camera.WorldToScreenPoint(world);
        }
    }
}
