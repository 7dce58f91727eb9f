// Stand-in for Unity's engine: a scene load in progress, written for this project.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
