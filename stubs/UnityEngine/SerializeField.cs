// Stand-in for Unity's engine: marks a private field that the inspector sets and a copy keeps, written for this project.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
