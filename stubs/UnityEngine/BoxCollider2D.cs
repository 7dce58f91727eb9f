// Stand-in for Unity's engine: a box collider, written for this project.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
    }
}
