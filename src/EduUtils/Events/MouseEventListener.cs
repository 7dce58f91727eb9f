using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Base of the components that MouseEventProccessor hands the mouse events of their object to.
    /// </summary>
    public abstract class MouseEventListener : MonoBehaviour
    {
        protected void OnEnable()
        {
            // The processor is what sends the events, so it has to exist as soon as a listener does.
            _ = MouseEventProccessor.Instance;
        }

        internal abstract void Dispatch(MouseEventType type);
    }
}
