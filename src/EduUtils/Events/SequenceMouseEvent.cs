/*
 * Raises its object's mouse events with its ObjectSequence component as the target.
 */
using EduUtils.Visual;

namespace EduUtils.Events
{
    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
    {
    }
}
