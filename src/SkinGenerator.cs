using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Draws a skin's layers into one sprite: each layer's sprite, tinted by its colour and flipped as
/// set, is laid over the ones of lower sorting order, centred and offset by its position.
/// </summary>
public class SkinGenerator : MonoBehaviour
{
    /// <summary>
    /// Layer positions are in world units; Unity's default import is 100 pixels to a unit.
    /// </summary>
    private const float c_pixelsPerUnit = 100f;

    [SerializeField]
    private SkinsData m_skinsData;

    private Skin m_skin;

    public void SetSkinByID(string a_skinID)
    {
        m_skin = m_skinsData.Skins.Find(a_skin => a_skin.ID == a_skinID);
    }

    /// <summary>
    /// A new texture and sprite, named after the skin ID, as large as the largest layer. A layer
    /// without a sprite draws nothing, as an empty sprite renderer.
    /// </summary>
    public Sprite RenderSkinToSprite()
    {
        List<int> temp_layers = Enumerable.Range(0, m_skin.Sprites.Count).Where(a_layer => m_skin.Sprites[a_layer] != null).ToList();
        int temp_width = temp_layers.Select(a_layer => (int)m_skin.Sprites[a_layer].rect.width).DefaultIfEmpty(0).Max();
        int temp_height = temp_layers.Select(a_layer => (int)m_skin.Sprites[a_layer].rect.height).DefaultIfEmpty(0).Max();
        Color[] temp_canvas = new Color[temp_width * temp_height];

        foreach (int temp_layer in temp_layers.OrderBy(a_layer => m_skin.SortingOrders[a_layer]))
        {
            DrawLayer(temp_layer, temp_canvas, temp_width, temp_height);
        }

        Texture2D temp_texture = new Texture2D(temp_width, temp_height);
        temp_texture.SetPixels(0, 0, temp_width, temp_height, temp_canvas);
        temp_texture.Apply();

        Sprite temp_sprite = Sprite.Create(temp_texture, new Rect(0, 0, temp_width, temp_height), new Vector2(0.5f, 0.5f));
        temp_sprite.name = m_skin.ID;
        return temp_sprite;
    }

    private void DrawLayer(int a_layer, Color[] a_canvas, int a_width, int a_height)
    {
        Sprite temp_sprite = m_skin.Sprites[a_layer];
        Color temp_tint = m_skin.Colors[a_layer];
        int temp_spriteWidth = (int)temp_sprite.rect.width;
        int temp_spriteHeight = (int)temp_sprite.rect.height;
        Color[] temp_pixels = temp_sprite.texture.GetPixels((int)temp_sprite.rect.x, (int)temp_sprite.rect.y, temp_spriteWidth, temp_spriteHeight);
        int temp_left = (a_width - temp_spriteWidth) / 2 + Mathf.FloorToInt(m_skin.Positions[a_layer].x * c_pixelsPerUnit);
        int temp_bottom = (a_height - temp_spriteHeight) / 2 + Mathf.FloorToInt(m_skin.Positions[a_layer].y * c_pixelsPerUnit);

        for (int y = 0; y < temp_spriteHeight; y++)
        {
            for (int x = 0; x < temp_spriteWidth; x++)
            {
                int temp_x = temp_left + (m_skin.FlipX[a_layer] ? temp_spriteWidth - 1 - x : x);
                int temp_y = temp_bottom + (m_skin.FlipY[a_layer] ? temp_spriteHeight - 1 - y : y);
                if (temp_x < 0 || temp_y < 0 || temp_x >= a_width || temp_y >= a_height)
                {
                    continue;
                }

                Color temp_source = temp_pixels[y * temp_spriteWidth + x];
                temp_source = new Color(temp_source.r * temp_tint.r, temp_source.g * temp_tint.g, temp_source.b * temp_tint.b, temp_source.a * temp_tint.a);
                Color temp_below = a_canvas[temp_y * a_width + temp_x];
                Color temp_blended = Color.Lerp(temp_below, temp_source, temp_source.a);
                temp_blended.a = temp_source.a + temp_below.a * (1f - temp_source.a);
                a_canvas[temp_y * a_width + temp_x] = temp_blended;
            }
        }
    }
}
