// Stand-in for Unity's engine: waits for the end of the frame in a coroutine, written for this project.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
