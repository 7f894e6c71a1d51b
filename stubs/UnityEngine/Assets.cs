// Stand-in for Unity's asset types (Texture2D with real PNG bytes via BigGustave; the others are blank placeholders).
using System;
using BigGustave;

namespace UnityEngine
{
    // Pixels are stored bottom row first, as in Unity; PNG rows run top down.
    public class Texture2D : Object
    {
        Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            Png png = Png.Open(data);
            width = png.Width;
            height = png.Height;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Pixel p = png.GetPixel(x, height - 1 - y);
                    pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            PngBuilder b = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    b.SetPixel(new Pixel(B(c.r), B(c.g), B(c.b), B(c.a), false), x, height - 1 - y);
                }
            return b.Save();
        }
        static byte B(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
    }

    public class Sprite : Object { }
    public class Mesh : Object { }
    public class Material : Object { }
    public class Font : Object { }

    public static class Resources
    {
        // A new blank asset of the asked type, named after the path.
        public static Object GetBuiltinResource(Type type, string path)
        {
            Object o = (Object)Activator.CreateInstance(type);
            o.name = path;
            return o;
        }
    }
}
