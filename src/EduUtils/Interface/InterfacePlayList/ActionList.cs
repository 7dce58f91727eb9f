using System.Collections.Generic;
using EduUtils.Interface.Navigation;

namespace EduUtils.Interface.InterfacePlayList
{
    /// <summary>
    /// A chapter's actions, run in order.
    /// </summary>
    public class ActionList
    {
        public static ActionList currentChapter;

        public List<GenericAction> actions = new List<GenericAction>();
        public int currentIndex;

        /// <summary>
        /// Null when the index is past either end of the list.
        /// </summary>
        public GenericAction CurrentAction
        {
            get
            {
                if (currentIndex < 0 || currentIndex >= actions.Count)
                {
                    return null;
                }
                return actions[currentIndex];
            }
        }

        /// <summary>
        /// With next set, moves on to the following action first; then runs the current one. A
        /// PAUSE_BLUR action holds the current scene, so only LOAD_SCENE navigates.
        /// </summary>
        public void ProccessAction(bool next)
        {
            if (next)
            {
                currentIndex++;
            }
            GenericAction action = CurrentAction;
            if (action != null && action.type == GenericAction.ActionType.LOAD_SCENE)
            {
                Navigator.getInstance().LoadLevel(action.target);
            }
        }
    }
}
