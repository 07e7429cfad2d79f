// Stand-in for Unity's textures, sprites, materials and shaders: sizes and pixel state, no GPU.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }

        void Resize(int w, int h)
        {
            base.width = Math.Max(0, w);
            base.height = Math.Max(0, h);
            _pixels = new Color32[base.width * base.height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = color;
        }

        public void Apply() { }

        // Nothing is drawn on screen: the read leaves the pixels blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        // Reads the size from a PNG header (other images keep the current size); pixels stay blank.
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }

        /// <summary>
        /// markNonReadable is ignored here; in Unity passing true leaves the texture's pixels
        /// unreadable from scripts afterwards.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                Resize(ReadBE(data, 16), ReadBE(data, 20));
                return true;
            }
            if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xD8)
            {
                // The JPEG's size is never read: a texture of width 0 becomes 8 by 8 and any other
                // keeps its size, while Unity decodes the image's real dimensions.
                if (width == 0) Resize(8, 8);
                return true;
            }
            return false;
        }

        static int ReadBE(byte[] b, int o) { return (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3]; }

        // A real PNG of the texture's pixels (RGBA, 8 bits).
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = _pixels[y * width + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, width);
            WriteBE(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteBE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            WriteBE(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            var tail = new byte[4];
            WriteBE(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here; Unity's Shader.Find returns null when no shader has
        /// that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { _name = name }; }
    }

    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, object> _props = new System.Collections.Generic.Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
            foreach (var kv in source._props) _props[kv.Key] = kv.Value;
        }

        // Old form: a shader given by its source text.
        public Material(string contents) { shader = new Shader { _name = contents }; }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 3000;

        /// <summary>
        /// True only for names this stub stored in _props (through SetInt, SetTextureOffset or the
        /// copy constructor); Unity answers from the properties the shader declares.
        /// </summary>
        public bool HasProperty(string name) { return _props.ContainsKey(name); }
        public void SetInt(string name, int value) { _props[name] = value; }
        public int GetInt(string name) { return _props.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetTextureOffset(string name, Vector2 value) { _props[name + "_offset"] = value; }
        public bool SetPass(int pass) { return true; }
    }

    public struct LayerMask
    {
        int _mask;

        public static implicit operator int(LayerMask mask) { return mask._mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { _mask = intVal }; }

        static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        // Built-in layer names answer their index; any other name gets a stable index from 8 up (Unity gives -1 for unknown names).
        public static int NameToLayer(string layerName)
        {
            int i = Array.IndexOf(s_layers, layerName);
            if (i >= 0 && layerName != "") return i;
            if (!s_user.TryGetValue(layerName ?? "", out int l))
            {
                l = 8 + s_user.Count;
                if (l > 31) return -1;
                s_user[layerName ?? ""] = l;
            }
            return l;
        }

        static readonly System.Collections.Generic.Dictionary<string, int> s_user = new System.Collections.Generic.Dictionary<string, int>();
    }
}
