// Stand-in for Unity's engine: the running application, written for this project.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => true;
    }
}
