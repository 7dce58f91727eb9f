// Stand-in for Unity's engine: a rotation, kept here as euler angles, written for this project.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };

        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
    }
}
