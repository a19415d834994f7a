/*
 * Adds a stack-style Pop that removes and returns a list's last element.
 */
using System.Collections.Generic;

namespace DorviRo.RectanglePacking
{
	internal static class ListExtension
	{
		public static T Pop<T> (this List<T> list)
		{
			// On an empty list the index is -1, so the indexer throws ArgumentOutOfRangeException.
			int index = list.Count - 1;
			T result = list [index];
			list.RemoveAt (index);
			return result;
		}
	}
}
