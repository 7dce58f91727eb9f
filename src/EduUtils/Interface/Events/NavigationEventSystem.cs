using System;
using EduUtils.Interface.Navigation;

namespace EduUtils.Interface.Events
{
    public class NavigationEventSystem
    {
        static NavigationEventSystem instance;

        public event Action<NavigationEventParams> OnNavigationStart;

        public static NavigationEventSystem getInstance()
        {
            if (instance == null)
            {
                instance = new NavigationEventSystem();
                // The navigator turns navigation starts into scene loads; made along with the
                // event system, it hears every start, whoever dispatches it first.
                Navigator.getInstance();
            }
            return instance;
        }

        public void dispatchNavivigationStartEvent(NavigationEventParams navParams)
        {
            OnNavigationStart?.Invoke(navParams);
        }
    }
}
