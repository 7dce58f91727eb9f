using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Each frame finds the objects under the mouse and sends their mouse-event components
    /// MOUSE_DOWN on press and CLICK on release, and, while move events are captured, ENTER, OVER
    /// and EXIT.
    /// </summary>
    public class MouseEventProccessor : MonoBehaviour
    {
        static MouseEventProccessor instance;

        public bool captureEvents = true;
        public bool captureMouseMouveEvents = false;

        List<GameObject> hovered = new List<GameObject>();

        /// <summary>
        /// Made on first use, and again after a scene load has destroyed it.
        /// </summary>
        public static MouseEventProccessor Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("MouseEventProccessor").AddComponent<MouseEventProccessor>();
                }
                return instance;
            }
        }

        void Update()
        {
            if (!captureEvents)
            {
                return;
            }
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }
            Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
            List<GameObject> underMouse = ObjectsAt(point);

            if (captureMouseMouveEvents)
            {
                foreach (GameObject target in hovered)
                {
                    if (target != null && !underMouse.Contains(target))
                    {
                        Send(target, MouseEventType.EXIT);
                    }
                }
                foreach (GameObject target in underMouse)
                {
                    Send(target, hovered.Contains(target) ? MouseEventType.OVER : MouseEventType.ENTER);
                }
                hovered = underMouse;
            }
            else
            {
                hovered = new List<GameObject>();
            }

            if (Input.GetMouseButtonDown(0))
            {
                foreach (GameObject target in underMouse)
                {
                    Send(target, MouseEventType.MOUSE_DOWN);
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                foreach (GameObject target in underMouse)
                {
                    Send(target, MouseEventType.CLICK);
                }
            }
        }

        static List<GameObject> ObjectsAt(Vector2 point)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (Collider2D hit in Physics2D.OverlapPointAll(point))
            {
                if (!result.Contains(hit.gameObject))
                {
                    result.Add(hit.gameObject);
                }
            }
            return result;
        }

        /// <summary>
        /// Handlers run one after another and may destroy or hide objects, so each target and
        /// listener is checked again when its turn comes.
        /// </summary>
        static void Send(GameObject target, MouseEventType type)
        {
            if (target == null)
            {
                return;
            }
            foreach (MouseEventListener listener in target.GetComponents<MouseEventListener>())
            {
                if (listener != null && listener.isActiveAndEnabled)
                {
                    listener.Dispatch(type);
                }
            }
        }
    }
}
