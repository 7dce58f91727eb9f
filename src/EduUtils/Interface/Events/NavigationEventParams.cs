/*
 * Holds the data of a navigation event: a START, a target of kind MOVIE or CAPITOL, and the
 * target's name, passed to the handlers of NavigationEventSystem's OnNavigationStart.
 */
namespace EduUtils.Interface.Events
{
    public class NavigationEventParams
    {
        public enum EventType
        {
            START
        }

        public enum NavigationTargetType
        {
            MOVIE,
            CAPITOL
        }

        public EventType type;
        public NavigationTargetType targetType;
        public string target;

        public NavigationEventParams(EventType type, NavigationTargetType targetType, string target)
        {
            this.type = type;
            this.targetType = targetType;
            this.target = target;
        }
    }
}
