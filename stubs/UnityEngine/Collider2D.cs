// Stand-in for Unity's engine: a 2D collider, an axis-aligned box of size times scale around its object, written for this project.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField]
        private Vector2 m_Size = Vector2.one;
        [SerializeField]
        private Vector2 m_Offset;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        public Vector3 center
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return transform.position + new Vector3(m_Offset.x * scale.x, m_Offset.y * scale.y, 0);
            }
        }

        private Vector2 halfExtents
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(Mathf.Abs(m_Size.x * scale.x) / 2, Mathf.Abs(m_Size.y * scale.y) / 2);
            }
        }

        /// <summary>
        /// Points and overlaps are tested against an unrotated box here, whereas Unity turns a box
        /// collider with its transform's rotation.
        /// </summary>
        public bool OverlapPoint(Vector2 point)
        {
            Vector3 c = center;
            Vector2 half = halfExtents;
            return Mathf.Abs(point.x - c.x) <= half.x && Mathf.Abs(point.y - c.y) <= half.y;
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = center;
            Vector3 b = other.center;
            Vector2 ha = halfExtents;
            Vector2 hb = other.halfExtents;
            return Mathf.Abs(a.x - b.x) <= ha.x + hb.x && Mathf.Abs(a.y - b.y) <= ha.y + hb.y;
        }
    }
}
