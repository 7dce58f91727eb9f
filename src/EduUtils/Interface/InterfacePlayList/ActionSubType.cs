/*
 * Variants of a GenericAction; NONE, the first value, is a new action's default.
 */
namespace EduUtils.Interface.InterfacePlayList
{
    public enum ActionSubType
    {
        NONE,
        NONE_BLOCKING_OUTRO
    }
}
