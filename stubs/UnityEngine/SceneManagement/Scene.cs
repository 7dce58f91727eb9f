// Stand-in for Unity's engine: a loaded scene, written for this project.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }
}
