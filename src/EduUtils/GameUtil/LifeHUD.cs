using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Each active child object is one life.
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        /// <summary>
        /// Hides the last active life and returns how many lives are left.
        /// </summary>
        public int decreaseLifes()
        {
            GameObject lastLife = null;
            int lifes = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject life = transform.GetChild(i).gameObject;
                if (life.activeSelf)
                {
                    lastLife = life;
                    lifes++;
                }
            }
            if (lastLife != null)
            {
                lastLife.SetActive(false);
                lifes--;
            }
            return lifes;
        }
    }
}
