/*
 * Plain holder of a width, height and integer id, all set by the constructor.
 */
namespace DorviRo.RectanglePacking
{
	public class SortableSize
	{
		public int width;
		public int height;
		public int id;
		public SortableSize (int width, int height, int id)
		{
			this.width = width;
			this.height = height;
			this.id = id;
		}
	}
}
