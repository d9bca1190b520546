// Stand-in for the Unity engine's rendering types (cameras, lights, materials, textures, renderers, old GUI, quality and
// render settings): plain holders of what the scripts set and read; nothing is drawn. Texture2D keeps real pixels and
// EncodeToPNG writes a real PNG of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationBlendMode { Blend, Additive }
    public enum LightShadows { None, Hard, Soft }
    public enum ShadowProjection { CloseFit, StableFit }
    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
        public bool clearStencilAfterLightingPass;
        public RenderTexture targetTexture;

        // The first enabled camera, on an active object, tagged MainCamera.
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
        /// <summary>
        /// Draws nothing and leaves targetTexture as it was, unlike Unity, which renders the
        /// camera's view.
        /// </summary>
        public void Render() { }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
        public LightShadows shadows;
    }

    public class Flare : Object { }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
        public Flare flare;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        Shader() { }
        // Every name gives a shader (no shader files here); the same name gives the same shader.
        public static Shader Find(string name)
        {
            // Unity returns null for a name with no shader; this stub never does.
            Shader s;
            if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader;
            foreach (KeyValuePair<string, Color> c in source.colors) colors[c.Key] = c.Value;
            foreach (KeyValuePair<string, Texture> t in source.textures) textures[t.Key] = t.Value;
        }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetColor(string property, Color color) { colors[property] = color; }
        public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : default(Color); }
        public void SetTexture(string property, Texture texture) { textures[property] = texture; }
        public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
    }

    // A Component (not a Behaviour) with its own enabled, as in Unity. No per-renderer material copies are made.
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { Material[] m = sharedMaterials.Length > 0 ? (Material[])sharedMaterials.Clone() : new Material[1]; m[0] = value; sharedMaterials = m; }
        }
        /// <summary>
        /// Reading gives the shared material itself and setting replaces it, so a change to it
        /// reaches every renderer that shares it; Unity gives this renderer its own copy first.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        public Material[] materials { get { return (Material[])sharedMaterials.Clone(); } set { sharedMaterials = (Material[])value.Clone(); } }
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;
        public TextureWrapMode wrapMode;
    }

    public class Cubemap : Texture
    {
        /// <summary>
        /// format and mipmap are ignored and no face pixels are kept.
        /// </summary>
        public Cubemap(int size, TextureFormat format, bool mipmap) { width = height = size; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth, antiAliasing = 1;

        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public void DiscardContents(bool discardColor, bool discardDepth) { }
        public void Release() { }
    }

    // Real pixels, row 0 at the bottom as in Unity.
    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.format = format; Resize(width, height); }

        public bool Resize(int width, int height)
        {
            this.width = width; this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        /// <summary>
        /// The mip level is ignored and every level gives the full-size pixels, unlike Unity, which
        /// gives the smaller mip.
        /// </summary>
        public Color[] GetPixels(int miplevel) { return GetPixels(); }
        /// <summary>
        /// An array of the wrong length is copied as far as it fits, with no error, unlike Unity,
        /// which rejects an array smaller than width*height.
        /// </summary>
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        /// <summary>
        /// Nothing is uploaded: pixels already hold what SetPixels wrote, so GetPixels and
        /// EncodeToPNG see it with or without this call.
        /// </summary>
        public void Apply() { }

        // Nothing is rendered, so the active render texture (or the screen) reads as opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int x0 = Math.Max(destX, 0), x1 = Math.Min(destX + (int)source.width, width);
            for (int y = Math.Max(destY, 0); y < Math.Min(destY + (int)source.height, height) && x1 > x0; y++)
                Array.Fill(pixels, Color.black, y * width + x0, x1 - x0);
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24 && format != TextureFormat.RGB565;
            int bpp = alpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    byte[] row = new byte[1 + width * bpp];
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        int o = 1 + x * bpp;
                        row[o] = c.r; row[o + 1] = c.g; row[o + 2] = c.b;
                        if (alpha) row[o + 3] = c.a;
                    }
                    z.Write(row, 0, row.Length);
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width); BigEndian(header, 4, height);
            header[8] = 8; header[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Reads an 8-bit, non-interlaced PNG (grey, grey+alpha, RGB, RGBA); a PNG of another kind gives a blank texture of its
        // size, and data that is not a PNG a blank 2x2 texture (false).
        public bool LoadImage(byte[] data)
        {
            Resize(2, 2);
            if (data == null || data.Length < 33 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            int w = 0, h = 0, type = 0, depth = 0, interlace = 0;
            MemoryStream idat = new MemoryStream();
            for (int p = 8; p + 8 <= data.Length;)
            {
                int len = ReadBigEndian(data, p);
                string kind = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
                if (kind == "IHDR") { w = ReadBigEndian(data, p + 8); h = ReadBigEndian(data, p + 12); depth = data[p + 16]; type = data[p + 17]; interlace = data[p + 20]; }
                if (kind == "IDAT") idat.Write(data, p + 8, len);
                p += 12 + len;
            }
            int channels = type == 0 ? 1 : type == 4 ? 2 : type == 2 ? 3 : type == 6 ? 4 : 0;
            if (w <= 0 || h <= 0) return false;
            Resize(w, h);
            if (channels == 0 || depth != 8 || interlace != 0) return true;
            idat.Position = 0;
            MemoryStream inflated = new MemoryStream();
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(inflated);
            byte[] d = inflated.ToArray();
            int stride = w * channels;
            byte[] prev = new byte[stride], cur = new byte[stride];
            for (int y = 0; y < h; y++)
            {
                int f = d[y * (stride + 1)];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
                    int pred = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0;
                    cur[i] = (byte)(d[y * (stride + 1) + 1 + i] + pred);
                }
                for (int x = 0; x < w; x++)
                {
                    int o = x * channels;
                    byte r = cur[o], g = channels >= 3 ? cur[o + 1] : r, bl = channels >= 3 ? cur[o + 2] : r;
                    byte al = channels == 4 ? cur[o + 3] : channels == 2 ? cur[o + 1] : (byte)255;
                    pixels[(h - 1 - y) * w + x] = new Color(r / 255f, g / 255f, bl / 255f, al / 255f);
                }
                byte[] t = prev; prev = cur; cur = t;
            }
            return true;
        }

        static uint[] crcTable;
        static uint Crc32(byte[] bytes)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in bytes) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static int ReadBigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
        static void Chunk(Stream png, string kind, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(kind, 0, 4, body, 0);
            Array.Copy(data, 0, body, 4, data.Length);
            byte[] word = new byte[4];
            BigEndian(word, 0, data.Length); png.Write(word, 0, 4);
            png.Write(body, 0, body.Length);
            BigEndian(word, 0, (int)Crc32(body)); png.Write(word, 0, 4);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        Sprite() { }
        /// <summary>
        /// pivot is ignored and not kept, unlike Unity, which stores it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        // The label that the host clicked this frame (EngineHost.ClickGUI); the engine clears it after OnGUI.
        internal static string clickedLabel;
        /// <summary>
        /// position is ignored and nothing is drawn. A button reports a click only when its text
        /// equals the label the host clicked, and because the label is cleared on the first match,
        /// only the first such button in a frame gets it.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            if (clickedLabel == null || clickedLabel != text) return false;
            clickedLabel = null;
            return true;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public float weight, speed = 1f, normalizedTime;
        public int layer;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
        {
            // firstFrame, lastFrame and addLoopFrame are ignored; the state holds the whole clip
            // under newName.
            states[newName] = new AnimationState { clip = clip, name = newName };
        }
        /// <summary>
        /// This only enables the state and nothing advances its time. Unlike Unity's default, other
        /// states on the same layer are not stopped.
        /// </summary>
        public bool Play(string name) { AnimationState s = this[name]; if (s == null) return false; s.enabled = true; return true; }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.normalizedTime = 0f; } }
    }

    public static class GL
    {
        public static void SetRevertBackfacing(bool revertBackFaces) { }
    }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel;
        public static int antiAliasing, shadowCascades, masterTextureLimit;
        public static float shadowDistance;
        public static ShadowProjection shadowProjection;
        public static AnisotropicFiltering anisotropicFiltering;

        static QualitySettings() { Reset(); }
        // A desktop player starts at the highest of the six default levels.
        internal static void Reset()
        {
            currentLevel = QualityLevel.Fantastic;
            antiAliasing = 2; shadowCascades = 4; masterTextureLimit = 0; shadowDistance = 150f;
            shadowProjection = ShadowProjection.StableFit; anisotropicFiltering = AnisotropicFiltering.ForceEnable;
        }
        public static int GetQualityLevel() { return (int)currentLevel; }
        /// <summary>
        /// Only the level changes. antiAliasing, shadow settings and the rest keep their values,
        /// unlike Unity, which loads the chosen level's settings.
        /// </summary>
        public static void SetQualityLevel(int index) { currentLevel = (QualityLevel)index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { currentLevel = (QualityLevel)index; }
    }

    public static class RenderSettings
    {
        public static float fogStartDistance, fogEndDistance;
        public static Color ambientSkyColor, fogColor;
        public static Material skybox;

        static RenderSettings() { Reset(); }
        internal static void Reset()
        {
            fogStartDistance = 0f; fogEndDistance = 300f; skybox = null;
            ambientSkyColor = new Color(0.212f, 0.227f, 0.259f); fogColor = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    // A fixed desktop machine.
    public static class SystemInfo
    {
        public static int graphicsShaderLevel { get { return 50; } }
        public static int graphicsPixelFillrate { get { return -1; } }
        public static int systemMemorySize { get { return 8192; } }
        public static int graphicsMemorySize { get { return 2048; } }
        public static int processorCount { get { return 4; } }
        /// <summary>
        /// Every format reads as supported here, compressed ones included, unlike Unity, which
        /// returns false for formats the device lacks.
        /// </summary>
        public static bool SupportsTextureFormat(TextureFormat format) { return true; }
    }
}
