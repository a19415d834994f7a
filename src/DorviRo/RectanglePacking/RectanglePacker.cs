using System.Collections.Generic;

namespace DorviRo.RectanglePacking
{
	/// <summary>
	/// Places sizes in a fixed area, largest first, each in the free rectangle that leaves the
	/// least spare height; the rest of that free rectangle is split into the strip to its right and
	/// the strip below. Sizes that fit nowhere are left out of the result.
	/// </summary>
	public class RectanglePacker
	{
		private readonly int m_width;
		private readonly int m_height;
		private readonly int m_padding;

		public RectanglePacker (int width, int height, int padding = 0)
		{
			m_width = width;
			m_height = height;
			m_padding = padding;
		}

		/// <summary>
		/// Returns the placed rectangles, each carrying the id of its size.
		/// </summary>
		public List<IntegerRectangle> Pack (List<SortableSize> sizes)
		{
			List<SortableSize> toPlace = new List<SortableSize> (sizes);
			// Smallest first, so Pop takes the largest.
			toPlace.Sort ((a, b) => (a.width * a.height).CompareTo (b.width * b.height));
			List<IntegerRectangle> free = new List<IntegerRectangle> { new IntegerRectangle (0, 0, m_width, m_height) };
			List<IntegerRectangle> placed = new List<IntegerRectangle> ();
			while (toPlace.Count > 0)
			{
				SortableSize size = toPlace.Pop ();
				int width = size.width + m_padding;
				int height = size.height + m_padding;
				int best = -1;
				for (int i = 0; i < free.Count; i++)
				{
					if (free [i].width >= width && free [i].height >= height && (best < 0 || free [i].height < free [best].height))
					{
						best = i;
					}
				}

				if (best < 0)
				{
					continue;
				}

				IntegerRectangle target = free [best];
				free.RemoveAt (best);
				IntegerRectangle rectangle = new IntegerRectangle (target.x, target.y, size.width, size.height);
				rectangle.id = size.id;
				placed.Add (rectangle);
				AddFree (free, target.x + width, target.y, target.width - width, height);
				AddFree (free, target.x, target.y + height, target.width, target.height - height);
			}

			return placed;
		}

		private static void AddFree (List<IntegerRectangle> free, int x, int y, int width, int height)
		{
			if (width > 0 && height > 0)
			{
				free.Add (new IntegerRectangle (x, y, width, height));
			}
		}
	}
}
