// Stand-in for Unity's engine: game time in fixed steps of 1/60 s, written for this project.
namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; internal set; }

        public static float deltaTime => 1f / 60f;

        public static float time => frameCount / 60f;
    }
}
