// Stand-in for Unity's engine: a camera; a screen point maps to the world by adding the camera's position, written for this project.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position + transform.position;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position - transform.position;
        }
    }
}
