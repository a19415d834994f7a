/*
 * Pairs a file string with an id string for packing input.
 */
using UnityEngine;

namespace DorviRo.AssetPacker
{
	public class TextureToPack
	{
		public string file;
		public string id;
		public TextureToPack (string file, string id)
		{
			this.file = file;
			this.id = id;
		}
	}
}
