// Stand-in for Unity's engine: the result of a 2D ray test, written for this project.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public Transform transform => collider == null ? null : collider.transform;
    }
}
