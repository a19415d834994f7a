// Stand-in for Unity's UnityEngine.Texture2D: an image that keeps its size and pixels in memory
// (blank until pixels are set; nothing is rendered, so a screen read leaves them blank).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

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

        Texture2D() : this(1, 1)
        {
        }

        public int width { get; private set; }

        public int height { get; private set; }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var temp_block = new Color[blockWidth * blockHeight];
            // Each row is a flat copy, so a block running past the right edge reads the next row's
            // first pixels without an error; Unity refuses a rectangle outside the texture.
            for (int j = 0; j < blockHeight; j++) Array.Copy(m_pixels, (y + j) * width + x, temp_block, j * blockWidth, blockWidth);
            return temp_block;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            // As in GetPixels, a block running past the right edge spills into the start of the
            // next row rather than being refused as Unity does.
            for (int j = 0; j < blockHeight; j++) Array.Copy(colors, j * blockWidth, m_pixels, (y + j) * width + x, blockWidth);
        }

        /// <summary>Reads the rendered screen into the pixels: nothing is rendered here.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>The pixels as a PNG file (8-bit RGBA, top row first).</summary>
        public byte[] EncodeToPNG()
        {
            var temp_raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                temp_raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    var temp_pixel = m_pixels[y * width + x];
                    foreach (var temp_channel in new[] { temp_pixel.r, temp_pixel.g, temp_pixel.b, temp_pixel.a })
                    {
                        temp_raw.WriteByte((byte)Mathf.Clamp((int)Math.Round(temp_channel * 255f), 0, 255));
                    }
                }
            }
            var temp_zipped = new MemoryStream();
            using (var temp_zlib = new ZLibStream(temp_zipped, CompressionLevel.Optimal, true)) temp_raw.WriteTo(temp_zlib);
            var temp_png = new MemoryStream();
            temp_png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var temp_header = new MemoryStream();
            WriteBigEndian(temp_header, width);
            WriteBigEndian(temp_header, height);
            temp_header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            WriteChunk(temp_png, "IHDR", temp_header.ToArray());
            WriteChunk(temp_png, "IDAT", temp_zipped.ToArray());
            WriteChunk(temp_png, "IEND", new byte[0]);
            return temp_png.ToArray();
        }

        static void WriteBigEndian(Stream a_stream, int a_value)
        {
            a_stream.Write(new[] { (byte)(a_value >> 24), (byte)(a_value >> 16), (byte)(a_value >> 8), (byte)a_value }, 0, 4);
        }

        static void WriteChunk(Stream a_stream, string a_type, byte[] a_data)
        {
            WriteBigEndian(a_stream, a_data.Length);
            var temp_typed = new byte[4 + a_data.Length];
            Encoding.ASCII.GetBytes(a_type).CopyTo(temp_typed, 0);
            a_data.CopyTo(temp_typed, 4);
            a_stream.Write(temp_typed, 0, temp_typed.Length);
            uint temp_crc = 0xFFFFFFFF;
            foreach (var temp_byte in temp_typed)
            {
                temp_crc ^= temp_byte;
                for (int k = 0; k < 8; k++) temp_crc = (temp_crc & 1) != 0 ? (temp_crc >> 1) ^ 0xEDB88320 : temp_crc >> 1;
            }
            WriteBigEndian(a_stream, (int)~temp_crc);
        }

        /// <summary>Unity uploads the pixels to the graphics card here; nothing is drawn.</summary>
        public void Apply()
        {
        }
    }
}
