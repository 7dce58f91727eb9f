// Stand-in for Unity's engine: an inspector gap, written for this project.
namespace UnityEngine
{
    public sealed class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}
