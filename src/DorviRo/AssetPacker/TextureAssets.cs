/*
 * Serializable wrapper around an array of texture asset records, set through the constructor.
 */
using System;
using UnityEngine;

namespace DorviRo.AssetPacker
{
	[Serializable]
	public class TextureAssets
	{
		public TextureAsset[] assets;
		public TextureAssets (TextureAsset[] assets)
		{
			this.assets = assets;
		}
	}
}
