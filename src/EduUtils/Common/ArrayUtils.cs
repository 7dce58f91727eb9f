/*
 * Shuffles an array or a list in place, in the Fisher-Yates way.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Common
{
    public static class ArrayUtils
    {
        public static void randomize<T>(ref T[] array)
        {
            for (int i = array.Length - 1; i > 0; i--)
            {
                // Random.Range with ints excludes the max, so j runs 0..i and item i may stay put;
                // arrays of 0 or 1 items are left unchanged.
                int j = Random.Range(0, i + 1);
                T swap = array[i];
                array[i] = array[j];
                array[j] = swap;
            }
        }

        public static void randomizeList<T>(ref List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T swap = list[i];
                list[i] = list[j];
                list[j] = swap;
            }
        }
    }
}
