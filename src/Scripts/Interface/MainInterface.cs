using EduUtils.Events;
using UnityEngine;

namespace Scripts.Interface
{
    /// <summary>
    /// The menu scene's purchase state. No purchase can be made here, so ownsGame stays false
    /// unless other code sets it.
    /// </summary>
    public class MainInterface : MonoBehaviour
    {
        public static bool ownsGame;

        public GameObject buyBox;

        public void showBuyBox(GameObject target, MouseEventType type)
        {
            buyBox.SetActive(true);
        }
    }
}
