/*
 * Returns to the "Interface" scene when the object is pressed. Start subscribes to mouse events.
 * doExit ignores presses while the Navigator is loading and after the first exit, because canExit
 * then stays false. Subclasses can override doExit.
 */
using EduUtils.Events;
using EduUtils.Interface.Events;
using EduUtils.Interface.InterfacePlayList;
using EduUtils.Interface.Navigation;
using EduUtils.Sound;
using UnityEngine;
using UnityEngine.Analytics;

namespace Scripts.Interface
{
    public class GameCloseButton : MonoBehaviour
    {
        protected bool canExit = true;

        public void Start()
        {
            gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.handleCloseGame;
        }

        protected void handleCloseGame(GameObject target, MouseEventType type)
        {
            if (type == MouseEventType.MOUSE_DOWN)
            {
                this.doExit();
            }
        }

        protected virtual void doExit()
        {
            if (canExit)
            {
                if(Navigator.getInstance().isLoading)
                {
                    return;
                }
   
                Navigator.getInstance().LoadLevel("Interface");
                // Cleared only after LoadLevel is called, so repeated presses during the load
                // cannot start a second one.
                this.canExit = false;



            }
        }

        protected void Update()
        {

        }
    }
}
