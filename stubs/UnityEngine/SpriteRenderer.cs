// Stand-in for Unity's engine: a sprite renderer that holds its colour and sorting; nothing draws, written for this project.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;
        [SerializeField]
        private int m_SortingOrder;
        [SerializeField]
        private string m_SortingLayerName = "Default";

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = value; }
        }
    }
}
