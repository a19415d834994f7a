using System;
namespace Agens.Stickers
{
	/// <summary>
	/// Sticker size.
	/// </summary>
	[Serializable]
	public enum StickerSize
	{
		/// <summary>
		/// Small is 0 and the default; Large is 2.
		/// </summary>
		Small,
		Medium,
		Large
	}
}
