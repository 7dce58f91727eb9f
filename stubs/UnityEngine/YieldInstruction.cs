// Stand-in for Unity's engine: the base of what a coroutine can wait on, written for this project.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
