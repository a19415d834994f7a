using UnityEngine;
using System.Collections.Generic;

public static class ListUtils
{
    // Swaps 2 elements inside a list
    public static void Swap<T>(List<T> data, int a, int b)
    {
        T temp = data[a];
        data[a] = data[b];
        data[b] = temp;
    }

    // Copies the elements of data into newData at the same indices
    public static void Copy<T>(List<T> data, List<T> newData)
    {
        // newData must already hold at least data.Count items, because values are written by
        // index.
        for (int i = 0; i < data.Count; i++)
        {
            newData[i] = data[i];
        }
    }

    // Psuedo: Swaps the first half with the second half depending on the center pivot.
    public static void Reverse<T>(List<T> data)
    {
        // Gets the halfway point of halfway = 3 data.Count == 6
        for (int i = 0; i < data.Count / 2; i++)
        {
            Swap(data, i, data.Count - 1 - i);
        }
    }

    /// <summary>
    /// Shallow copy: reference-type items are shared with the source list.
    /// </summary>
    public static List<T> GetCopy<T>(List<T> data)
    {
        List<T> copy = new List<T>();
        for (int i = 0; i < data.Count; i++)
        {
            copy.Add(data[i]);
        }

        Copy(data, copy);

        return copy;
    }

    /// <summary>
    /// Leaves the input list unchanged.
    /// </summary>
    public static List<T> GetReversed<T>(List<T> data)
    {
        List<T> copy = GetCopy(data);
        Reverse(copy);
        return copy;
    }
}
