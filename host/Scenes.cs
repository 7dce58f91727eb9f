using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Scenes
    {
        /// <summary>
        /// Registers every [Scene] builder of this assembly with the scene manager, as the build settings
        /// list the scenes.
        /// </summary>
        public static void RegisterAll()
        {
            foreach (MethodInfo method in typeof(Scenes).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                SceneAttribute scene = method.GetCustomAttribute<SceneAttribute>();
                if (scene != null)
                {
                    SceneManager.RegisterScene(scene.Name, () => method.Invoke(null, null));
                }
            }
        }
    }
}
