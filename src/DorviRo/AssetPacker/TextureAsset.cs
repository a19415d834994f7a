/*
 * Serializable record of a named rectangle's integer position and size.
 */
using System;

namespace DorviRo.AssetPacker
{
	[Serializable]
	public class TextureAsset
	{
		public int x;
		public int y;
		public int width;
		public int height;
		public string name;
	}
}
