using System.Collections.Generic;
using DorviRo.AssetPacker;
using DorviRo.RectanglePacking;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Packs the sprites added by name into one atlas texture with the rectangle packer and hands
/// out a sprite of the atlas for each name. The atlas is the smallest power of two from
/// m_minAtlasSize that holds them all, up to the HD or SD limit; a sprite that does not fit
/// gets no atlas sprite.
/// </summary>
public class SpriteAssetPacker : MonoBehaviour
{
	public UnityEvent OnProcessCompleted = new UnityEvent();

	[SerializeField]
	private int m_minAtlasSize = 64;

	[SerializeField]
	private int m_maxHdAtlasSize = 2048;

	[SerializeField]
	private int m_maxSdAtlasSize = 1024;

	[SerializeField]
	private int m_padding = 2;

	private readonly List<TextureToPack> m_texturesToPack = new List<TextureToPack>();
	private readonly Dictionary<string, Sprite> m_spritesToPack = new Dictionary<string, Sprite>();
	private readonly Dictionary<string, Sprite> m_packedSprites = new Dictionary<string, Sprite>();
	private Texture2D m_atlas;

	public void AddSpriteToPack(Sprite a_sprite, string a_name)
	{
		m_texturesToPack.Add(new TextureToPack(a_sprite.name, a_name));
		m_spritesToPack[a_name] = a_sprite;
	}

	public void Process(bool a_isHd)
	{
		List<SortableSize> l_sizes = new List<SortableSize>();
		for (int i = 0; i < m_texturesToPack.Count; i++)
		{
			Rect l_rect = m_spritesToPack[m_texturesToPack[i].id].rect;
			l_sizes.Add(new SortableSize((int)l_rect.width, (int)l_rect.height, i));
		}

		int l_maxSize = a_isHd ? m_maxHdAtlasSize : m_maxSdAtlasSize;
		int l_size = m_minAtlasSize;
		List<IntegerRectangle> l_placed = new RectanglePacker(l_size, l_size, m_padding).Pack(l_sizes);
		while (l_placed.Count < l_sizes.Count && l_size < l_maxSize)
		{
			l_size *= 2;
			l_placed = new RectanglePacker(l_size, l_size, m_padding).Pack(l_sizes);
		}

		m_atlas = new Texture2D(l_size, l_size);
		m_atlas.name = "SpriteAssetPackerAtlas";
		TextureAsset[] l_assets = new TextureAsset[l_placed.Count];
		for (int i = 0; i < l_placed.Count; i++)
		{
			IntegerRectangle l_placement = l_placed[i];
			string l_name = m_texturesToPack[l_placement.id].id;
			Sprite l_source = m_spritesToPack[l_name];
			Rect l_sourceRect = l_source.rect;
			m_atlas.SetPixels(l_placement.x, l_placement.y, l_placement.width, l_placement.height,
				l_source.texture.GetPixels((int)l_sourceRect.x, (int)l_sourceRect.y, l_placement.width, l_placement.height));
			l_assets[i] = new TextureAsset { x = l_placement.x, y = l_placement.y, width = l_placement.width, height = l_placement.height, name = l_name };
		}

		m_atlas.Apply();
		for (int i = 0; i < l_assets.Length; i++)
		{
			TextureAsset l_asset = l_assets[i];
			Sprite l_source = m_spritesToPack[l_asset.name];
			Sprite l_sprite = Sprite.Create(m_atlas, new Rect(l_asset.x, l_asset.y, l_asset.width, l_asset.height),
				new Vector2(l_source.pivot.x / Mathf.Max(1, l_asset.width), l_source.pivot.y / Mathf.Max(1, l_asset.height)));
			l_sprite.name = l_asset.name;
			m_packedSprites[l_asset.name] = l_sprite;
		}

		OnProcessCompleted.Invoke();
	}

	/// <summary>
	/// Returns null for a name that was not packed.
	/// </summary>
	public Sprite GetSprite(string a_name)
	{
		Sprite l_sprite;
		m_packedSprites.TryGetValue(a_name, out l_sprite);
		return l_sprite;
	}

	/// <summary>
	/// Forgets the sprites to pack and destroys the last atlas with its sprites.
	/// </summary>
	public void Dispose()
	{
		foreach (Sprite l_sprite in m_packedSprites.Values)
		{
			Destroy(l_sprite);
		}

		if (m_atlas != null)
		{
			Destroy(m_atlas);
		}

		m_texturesToPack.Clear();
		m_spritesToPack.Clear();
		m_packedSprites.Clear();
	}
}
