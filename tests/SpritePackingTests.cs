/*
 * Packs generated sprites through SpriteAssetPacker in the same call order the cosmetics code
 * uses, then checks the resulting atlas. MakeSprite builds each source as an offset sub-rectangle
 * of its own patterned texture, so copied pixels can be compared exactly. Pack clears the packer,
 * adds each sprite under the s_parts name at its index, and processes the pack. The packed sprites
 * are read back by part name, either in the OnProcessCompleted listener or right after Pack.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The vehicle's cosmetic sprites packed into one atlas, called as CosmeticsManager calls the
    /// packer: Dispose, AddSpriteToPack for each part, Process, then GetSprite from
    /// OnProcessCompleted.
    /// </summary>
    public class SpritePackingTests
    {
        /// <summary>
        /// Part names by index: the i-th source sprite is packed under s_parts[i], so Pack takes at
        /// most six sprites.
        /// </summary>
        static readonly string[] s_parts = { "skin", "topper", "wheel", "cabin", "bean", "aerial" };

        /// <summary>A sprite at (5, 7) of its own sheet, every pixel of the sheet a different colour.</summary>
        static Sprite MakeSprite(string a_name, int a_width, int a_height, int a_sheet)
        {
            // The sheet is ten pixels larger each way than the sprite, so the sprite rect at (5,
            // 7) has a border and the atlas copy must use the right offset.
            var temp_texture = new Texture2D(a_width + 10, a_height + 10);
            var temp_pixels = new Color[temp_texture.width * temp_texture.height];
            for (int i = 0; i < temp_pixels.Length; i++)
            {
                // Red steps with the pixel index mod 251 and green with index / 251 mod 251, so
                // each (red, green) pair is unique below 251 × 251 = 63,001 pixels. The largest
                // sheet here is 1510 × 40 = 60,400 pixels. Blue carries the sheet number, so sheet
                // 2 gives 0.25.
                temp_pixels[i] = new Color(i % 251 / 251f, i / 251 % 251 / 251f, a_sheet / 8f, 1f);
            }
            temp_texture.SetPixels(0, 0, temp_texture.width, temp_texture.height, temp_pixels);
            // The pivot (0.5, 0.25) is given normalised, while Sprite.pivot reports it in pixels,
            // which the packed sprite must keep.
            var temp_sprite = Sprite.Create(temp_texture, new Rect(5, 7, a_width, a_height), new Vector2(0.5f, 0.25f));
            temp_sprite.name = a_name;
            return temp_sprite;
        }

        static SpriteAssetPacker Pack(SpriteAssetPacker a_packer, Sprite[] a_sprites, bool a_isHd)
        {
            // Dispose first clears any previous pack, so the same packer can be packed again.
            a_packer.Dispose();
            for (int i = 0; i < a_sprites.Length; i++)
            {
                a_packer.AddSpriteToPack(a_sprites[i], s_parts[i]);
            }
            a_packer.Process(a_isHd);
            return a_packer;
        }

        [Fact]
        public void SpritePackingPutsTheVehiclePartsInOneAtlasWithoutOverlapsAndCopiesTheirPixels()
        {
            Engine.Reset();
            var temp_sizes = new[] { new Vector2(200, 100), new Vector2(60, 40), new Vector2(50, 50), new Vector2(90, 70), new Vector2(40, 40), new Vector2(20, 60) };
            var temp_sources = temp_sizes.Select((s, i) => MakeSprite("source_" + i, (int)s.x, (int)s.y, i)).ToArray();
            var temp_packer = new GameObject("CosmeticsManager").AddComponent<SpriteAssetPacker>();
            var temp_packed = new List<Sprite>();
            // Reads all six parts by name once Process completes.
            temp_packer.OnProcessCompleted.AddListener(() => temp_packed.AddRange(s_parts.Select(temp_packer.GetSprite)));

            Pack(temp_packer, temp_sources, false);

            Assert.Equal(6, temp_packed.Count);
            Texture2D temp_atlas = temp_packed[0].texture;
            // 34,000 pixels need more than 128x128.
            Assert.Equal(256, temp_atlas.width);
            for (int i = 0; i < temp_packed.Count; i++)
            {
                Sprite temp_sprite = temp_packed[i];
                Rect temp_rect = temp_sprite.rect;
                Rect temp_source = temp_sources[i].rect;
                Assert.Same(temp_atlas, temp_sprite.texture);
                Assert.Equal(s_parts[i], temp_sprite.name);
                Assert.Equal(temp_source.size, temp_rect.size);
                Assert.Equal(temp_sources[i].pivot, temp_sprite.pivot);
                // Every rect must lie wholly inside the atlas.
                Assert.True(temp_rect.xMin >= 0 && temp_rect.yMin >= 0 && temp_rect.xMax <= temp_atlas.width && temp_rect.yMax <= temp_atlas.height, s_parts[i] + " " + temp_rect);
                for (int j = 0; j < i; j++)
                {
                    Rect temp_other = temp_packed[j].rect;
                    // Interval test on both axes. The strict comparisons let two rects share an
                    // edge without counting as an overlap.
                    Assert.False(temp_rect.xMin < temp_other.xMax && temp_other.xMin < temp_rect.xMax && temp_rect.yMin < temp_other.yMax && temp_other.yMin < temp_rect.yMax, s_parts[i] + " overlaps " + s_parts[j]);
                }
                // Pixels are compared region to region, so a copy with the wrong offset or flipped
                // rows fails.
                Assert.Equal(temp_sources[i].texture.GetPixels((int)temp_source.x, (int)temp_source.y, (int)temp_source.width, (int)temp_source.height),
                    temp_atlas.GetPixels((int)temp_rect.x, (int)temp_rect.y, (int)temp_rect.width, (int)temp_rect.height));
            }
        }

        /// <summary>
        /// A part too wide for the SD atlas limit (1024) is left out of it, while the HD limit
        /// (2048) holds it; repacking, as CosmeticsManager does on each change, destroys the
        /// previous pack's sprites.
        /// </summary>
        [Fact]
        public void SpritePackingLeavesOutWhatExceedsTheSdLimitAndHdHoldsIt()
        {
            Engine.Reset();
            var temp_sources = new[] { MakeSprite("wide_skin", 1500, 30, 0), MakeSprite("topper", 60, 40, 1) };
            var temp_packer = new GameObject("CosmeticsManager").AddComponent<SpriteAssetPacker>();

            Pack(temp_packer, temp_sources, false);
            Sprite temp_sdTopper = temp_packer.GetSprite("topper");
            // The 1500-pixel-wide skin exceeds the SD limit of 1024, so only the topper is packed.
            Assert.Null(temp_packer.GetSprite("skin"));
            Assert.Equal(1024, temp_sdTopper.texture.width);

            Pack(temp_packer, temp_sources, true);
            // Unity destroys objects at the end of a frame, so one step runs before the old topper
            // is checked.
            Engine.Step(0.02f);
            // Unity's == reports a destroyed object as null, which an Assert.Null on the reference
            // would not see.
            Assert.True(temp_sdTopper == null);
            Assert.Equal(2048, temp_packer.GetSprite("skin").texture.width);
            Assert.Equal(new Vector2(1500, 30), temp_packer.GetSprite("skin").rect.size);
            Assert.NotNull(temp_packer.GetSprite("topper"));
        }
    }
}
