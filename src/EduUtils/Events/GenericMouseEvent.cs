using System;
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Raises the mouse events of its object with the object's T component as the target.
    /// </summary>
    public abstract class GenericMouseEvent<T> : MouseEventListener where T : Component
    {
        public event Action<T, MouseEventType> MouseEvent;

        internal override void Dispatch(MouseEventType type)
        {
            MouseEvent?.Invoke(GetComponent<T>(), type);
        }
    }
}
