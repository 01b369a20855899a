// Stand-in for UnityEngine.Resources: loads from the Resources folder copied beside the build
// (text files give a TextAsset, a .png a Sprite of the size in its header with blank pixels) and
// gives the prefabs the player registers by path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }
        public byte[] bytes { get; }

        public TextAsset(byte[] inBytes)
        {
            bytes = inBytes;
            text = Encoding.UTF8.GetString(inBytes);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        private static string Normalize(string inPath) => inPath.Replace('\\', '/').Trim('/');

        /// <summary> Registers a prefab (or other asset) under its path: from then on it is an asset, never found nor woken. </summary>
        public static void Register(string inPath, Object inAsset)
        {
            if (inAsset is GameObject go)
                go._isAsset = true;
            _assets[Normalize(inPath)] = inAsset;
        }

        internal static void Clear() => _assets.Clear();

        public static T Load<T>(string inPath) where T : Object => Load(inPath, typeof(T)) as T;

        public static Object Load(string inPath) => Load(inPath, typeof(Object));

        public static Object Load(string inPath, Type inType)
        {
            string path = Normalize(inPath);
            if (!_assets.TryGetValue(path, out var asset))
            {
                asset = LoadFile(path);
                if (asset != null)
                    _assets[path] = asset;
            }
            if (asset is Sprite sprite && inType == typeof(Texture2D))
                return sprite.texture;
            return inType.IsInstanceOfType(asset) ? asset : null;
        }

        private static Object LoadFile(string inPath)
        {
            string directory = Path.Combine(Root, Path.GetDirectoryName(inPath) ?? string.Empty);
            string name = Path.GetFileName(inPath);
            if (!Directory.Exists(directory))
                return null;
            string file = Directory.GetFiles(directory, name + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
            if (file == null)
                return null;

            byte[] bytes = File.ReadAllBytes(file);
            if (Path.GetExtension(file).ToLowerInvariant() != ".png")
                return new TextAsset(bytes) { name = name };

            // The PNG header's IHDR chunk holds the width and height, big-endian, at bytes 16 and 20.
            int width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
            int height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            var texture = new Texture2D(width, height) { name = name };
            var sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }
    }
}
