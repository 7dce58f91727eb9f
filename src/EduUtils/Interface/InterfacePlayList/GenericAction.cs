/*
 * Plain data for one action: what kind it is, a subtype and a target string, with nothing run
 * here.
 */
namespace EduUtils.Interface.InterfacePlayList
{
    public class GenericAction
    {
        public enum ActionType
        {
            LOAD_SCENE,
            PAUSE_BLUR
        }

        public ActionType type;
        public ActionSubType subType;
        public string target;
    }
}
