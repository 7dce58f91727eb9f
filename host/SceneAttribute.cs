using System;

namespace Host
{
    /// <summary>
    /// Marks a static method that builds the scene of that name, as Unity's scene file would.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SceneAttribute : Attribute
    {
        public SceneAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
