// Stand-in for Unity's engine: a polygon collider, tested here as its box, written for this project.
namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
    }
}
