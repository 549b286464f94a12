// Stand-in for UnityEngine's Texture, Texture2D, Sprite and AudioClip (pixels in memory, images through StbImageSharp).
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>
    /// Keeps RGBA bytes, rows from the top as image files store them; a new texture is clear white.
    /// The stand-in screen is blank, so ReadPixels reads white.
    /// </summary>
    public class Texture2D : Texture
    {
        private byte[] m_Pixels;

        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height, null);
        }

        private void Resize(int w, int h, byte[] rgba)
        {
            width = Math.Max(w, 1);
            height = Math.Max(h, 1);
            m_Pixels = rgba;
            if (m_Pixels == null)
            {
                m_Pixels = new byte[width * height * 4];
                for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = (i & 3) == 3 ? (byte)0 : (byte)255;
            }
        }

        /// <summary>Copies the screen area `source` (white here) to the texture at (destX, destY), counted from the bottom left.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = Math.Max(destY, 0); y < Math.Min(destY + (int)source.height, height); y++)
                for (int x = Math.Max(destX, 0); x < Math.Min(destX + (int)source.width, width); x++)
                    Array.Fill(m_Pixels, (byte)255, ((height - 1 - y) * width + x) * 4, 4);
        }

        public void Apply() { }

        /// <summary>Decodes a PNG or JPG into this texture; false (and unchanged) if it cannot.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                Resize(image.Width, image.Height, image.Data);
                return true;
            }
            catch (Exception) { return false; }
        }

        public byte[] EncodeToJPG(int quality = 75)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WriteJpg(m_Pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
                return stream.ToArray();
            }
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>pivot and pixelsPerUnit are not kept.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    /// <summary>A clip holds no samples, only its name.</summary>
    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }
}
