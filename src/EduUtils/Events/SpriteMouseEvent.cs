/*
 * Raises its object's mouse events with its SpriteRenderer as the target.
 */
using UnityEngine;

namespace EduUtils.Events
{
    public class SpriteMouseEvent : GenericMouseEvent<SpriteRenderer>
    {
    }
}
