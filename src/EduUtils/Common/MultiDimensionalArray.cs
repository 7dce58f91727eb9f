using System;

namespace EduUtils.Common
{
    /// <summary>
    /// An array wrapped in a serializable class, so arrays of arrays can be set in the inspector.
    /// </summary>
    [Serializable]
    public class MultiDimensionalArray<T>
    {
        public T[] elements;

        public MultiDimensionalArray(int size)
        {
            elements = new T[size];
        }
    }
}
