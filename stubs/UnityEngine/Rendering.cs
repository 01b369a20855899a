// Stand-in for Unity's rendering types (Screen, Camera, Sprite, Texture2D, Renderer, SpriteRenderer, GUI):
// nothing is drawn; cameras project orthographically, textures keep their pixels in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    /// <summary> The screen, in pixels: the setting COLORSOCCER_SCREEN ("WIDTHxHEIGHT", default 720x1280). </summary>
    public static class Screen
    {
        private static readonly int[] _size = (Environment.GetEnvironmentVariable("COLORSOCCER_SCREEN") is string setting && setting.Length > 0 ? setting : "720x1280")
            .ToLowerInvariant().Split('x').Select(int.Parse).ToArray();

        public static int width => _size[0];
        public static int height => _size[1];
    }

    /// <summary> An orthographic camera looking along its transform's forward (+Z) axis. </summary>
    public class Camera : Behaviour
    {
        /// <summary> Always true here: the projection is orthographic (the game's cameras are). </summary>
        public bool orthographic = true;
        /// <summary> Half the height of the view, in world units. </summary>
        public float orthographicSize = 5.0f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000.0f;
        /// <summary> The part of the screen drawn into, in normalized (0..1) coordinates. </summary>
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary> An active, enabled camera tagged "MainCamera" (or named "Main Camera"), else the first active one. </summary>
        public static Camera main
        {
            get
            {
                var cameras = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                return cameras.FirstOrDefault(c => c.tag == "MainCamera" || c.name == "Main Camera") ?? cameras.FirstOrDefault();
            }
        }

        public int pixelWidth => (int)Math.Round(rect.width * Screen.width);
        public int pixelHeight => (int)Math.Round(rect.height * Screen.height);
        public float aspect => (float)pixelWidth / pixelHeight;

        /// <summary> Screen pixels (origin bottom left) and a distance in front of the camera to a world point. </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float viewX = (position.x - rect.x * Screen.width) / pixelWidth * 2 - 1;
            float viewY = (position.y - rect.y * Screen.height) / pixelHeight * 2 - 1;
            var local = new Vector3(viewX * orthographicSize * aspect, viewY * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary> A world point to screen pixels, with its distance in front of the camera as z. </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float viewX = local.x / (orthographicSize * aspect), viewY = local.y / orthographicSize;
            return new Vector3(rect.x * Screen.width + (viewX + 1) / 2 * pixelWidth, rect.y * Screen.height + (viewY + 1) / 2 * pixelHeight, local.z);
        }

        /// <summary> The ray from the near plane at that screen point, along the camera's view. </summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.rotation * Vector3.forward);
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    /// <summary> A texture whose pixels (row by row from the bottom) are kept in memory. </summary>
    public class Texture2D : Object
    {
        private readonly Color[] _pixels;

        public int width { get; }
        public int height { get; }
        public TextureFormat format { get; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            _pixels = new Color[width * height];
        }

        /// <summary> The pixel; coordinates outside the texture are clamped to its edge. </summary>
        public Color GetPixel(int x, int y) => _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < width && y >= 0 && y < height)
                _pixels[y * width + x] = color;
        }

        /// <summary> A copy of the pixels; only mip level 0 is kept. </summary>
        public Color[] GetPixels(int miplevel = 0) => (Color[])_pixels.Clone();

        public void SetPixels(Color[] colors, int miplevel = 0) => Array.Copy(colors, _pixels, _pixels.Length);

        /// <summary> The colour at normalized (u, v), blended from the four nearest pixels. </summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(bottom, top, fy);
        }

        /// <summary> Uploads to the graphics card in Unity; the pixels here are already where they are read. </summary>
        public void Apply() { }

        /// <summary> Copies the screen's pixels in the rectangle to (destX, destY); the screen here is blank (transparent black). </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.clear);
        }

        /// <summary> The pixels as a PNG file (8-bit RGBA, top row first). </summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0); // filter: none
                for (int x = 0; x < width; x++)
                {
                    Color c = _pixels[y * width + x];
                    foreach (float channel in new[] { c.r, c.g, c.b, c.a })
                        raw.WriteByte((byte)Math.Round(Mathf.Clamp01(channel) * 255));
                }
            }
            var compressed = new MemoryStream();
            using (var zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
                raw.WriteTo(zlib);

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8; // bits per channel
            header[9] = 6; // colour type: RGBA
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream inPng, string inType, byte[] inData)
        {
            var chunk = new byte[inData.Length + 12];
            BigEndian(chunk, 0, (uint)inData.Length);
            for (int i = 0; i < 4; i++)
                chunk[4 + i] = (byte)inType[i];
            inData.CopyTo(chunk, 8);
            BigEndian(chunk, chunk.Length - 4, Crc32(chunk, 4, inData.Length + 4));
            inPng.Write(chunk);
        }

        private static void BigEndian(byte[] inBuffer, int inOffset, uint inValue)
        {
            for (int i = 0; i < 4; i++)
                inBuffer[inOffset + i] = (byte)(inValue >> (24 - 8 * i));
        }

        /// <summary> The CRC-32 (polynomial 0xEDB88320) that PNG puts after each chunk's type and data. </summary>
        private static uint Crc32(byte[] inBuffer, int inOffset, int inCount)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = inOffset; i < inOffset + inCount; i++)
            {
                crc ^= inBuffer[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }

    /// <summary> A rectangle of a texture, drawn pixelsPerUnit pixels to the world unit around its pivot. </summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary> The pivot in pixels from the rect's bottom left. </summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary> The sprite's box in its own space (world units, pivot at the origin). </summary>
        public Bounds bounds => new Bounds((rect.size / 2 - pivot) / pixelsPerUnit, rect.size / pixelsPerUnit);

        /// <summary> A sprite of the texture's rect; the pivot is normalized (0.5, 0.5 = centre). </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100.0f) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary> The world box of what is drawn (here: a point at the object). </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary> The sprite's box scaled by the object's world scale, at its position. </summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                    return base.bounds;
                Vector3 scale = transform.lossyScale;
                Bounds local = sprite.bounds;
                Vector3 size = Vector3.Scale(local.size, scale);
                return new Bounds(transform.position + Vector3.Scale(local.center, scale), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
            }
        }
    }

    /// <summary> Unity's immediate-mode GUI: what is shown this frame is kept in Shown. </summary>
    public static class GUI
    {
        /// <summary> The texts shown in this frame's OnGUI (cleared by the engine loop before it). </summary>
        public static readonly List<string> Shown = new List<string>();

        public static string TextField(Rect position, string text)
        {
            Shown.Add(text);
            return text;
        }
    }
}
