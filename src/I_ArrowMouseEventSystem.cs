/*
 * Concrete mouse event component that I_ConnectionPoint adds to arrows at runtime.
 */
using EduUtils.Events;
using EduUtils.Visual;

public class I_ArrowMouseEventSystem : GenericMouseEvent<I_ArrowSequence>
{

}
