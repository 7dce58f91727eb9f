/*
 * Mouse event kinds; MouseDown and Click alias MOUSE_DOWN and CLICK.
 */
namespace EduUtils.Events
{
    public enum MouseEventType
    {
        MOUSE_DOWN,
        CLICK,
        ENTER,
        OVER,
        EXIT,
        MouseDown = MOUSE_DOWN,
        Click = CLICK
    }
}
