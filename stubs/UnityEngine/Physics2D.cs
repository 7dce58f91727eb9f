// Stand-in for Unity's engine: 2D point tests, topmost collider first, written for this project.
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return FindColliders().Where(c => c.OverlapPoint(point)).ToArray();
        }

        /// <summary>
        /// Ignores direction and tests only the origin point, unlike Unity, which casts a ray along
        /// direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = OverlapPointAll(origin).FirstOrDefault() };
        }

        private static Collider2D[] FindColliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).Reverse()
                .OrderByDescending(SortingOrder).ToArray();
        }

        private static int SortingOrder(Collider2D collider)
        {
            SpriteRenderer renderer = collider.GetComponent<SpriteRenderer>();
            return renderer == null ? 0 : renderer.sortingOrder;
        }
    }
}
