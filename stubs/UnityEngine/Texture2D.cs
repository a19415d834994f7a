// Stand-in for Unity's UnityEngine.Texture2D: an image that keeps its size and pixels in memory (blank until pixels are set).
using System;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        /// <summary>Row by row from the bottom left.</summary>
        readonly Color[] m_pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_pixels = new Color[width * height];
        }

        public int width { get; private set; }

        public int height { get; private set; }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var temp_block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) Array.Copy(m_pixels, (y + j) * width + x, temp_block, j * blockWidth, blockWidth);
            return temp_block;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++) Array.Copy(colors, j * blockWidth, m_pixels, (y + j) * width + x, blockWidth);
        }

        /// <summary>Unity uploads the pixels to the graphics card here; nothing is drawn.</summary>
        public void Apply()
        {
        }
    }
}
