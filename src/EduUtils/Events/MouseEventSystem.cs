using System;
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Raises the mouse events of its object with the GameObject as the target.
    /// </summary>
    public class MouseEventSystem : MouseEventListener
    {
        public event Action<GameObject, MouseEventType> MouseEvent;

        internal override void Dispatch(MouseEventType type)
        {
            MouseEvent?.Invoke(gameObject, type);
        }
    }
}
