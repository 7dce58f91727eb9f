// Stand-in for Unity's engine: an inspector heading, written for this project.
namespace UnityEngine
{
    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
