// Stand-in for Unity's engine: how a scene is loaded, written for this project.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
