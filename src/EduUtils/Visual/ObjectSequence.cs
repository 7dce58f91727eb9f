using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows one of its children at a time. Only the objects listed in children are switched; other
    /// child objects are left as they are.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        public GameObject[] children;
        public bool startRandom;

        [SerializeField]
        int currentChildIndex;

        public int CurrentChildIndex
        {
            get { return currentChildIndex; }
        }

        /// <summary>
        /// Null when the current index is outside children.
        /// </summary>
        public GameObject CurrentChild
        {
            get
            {
                if (children == null || currentChildIndex < 0 || currentChildIndex >= children.Length)
                {
                    return null;
                }
                return children[currentChildIndex];
            }
        }

        protected void OnEnable()
        {
            if (startRandom)
            {
                setRandomCurrentChildIndex();
            }
        }

        public void Start()
        {
            setCurrentChildIndex(currentChildIndex);
        }

        /// <summary>
        /// An index outside children hides them all.
        /// </summary>
        public void setCurrentChildIndex(int index)
        {
            currentChildIndex = index;
            if (children == null)
            {
                return;
            }
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i] != null)
                {
                    children[i].SetActive(i == index);
                }
            }
        }

        public void setRandomCurrentChildIndex()
        {
            if (children == null || children.Length == 0)
            {
                return;
            }
            setCurrentChildIndex(Random.Range(0, children.Length));
        }

        public T GetCurrentSavedComponent<T>()
        {
            GameObject child = CurrentChild;
            if (child == null)
            {
                return default(T);
            }
            return child.GetComponent<T>();
        }
    }
}
