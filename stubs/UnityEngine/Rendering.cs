// Stand-in for Unity's rendering (Camera, Renderer, MeshRenderer, SpriteRenderer, Texture2D,
// RenderTexture, ScreenCapture, Gizmos): nothing is drawn. Cameras project points, renderers know
// whether the main camera sees them, and textures are pixel buffers that can be written as PNG
// files. Written from what src/ calls, not from Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>A perspective camera looking along its transform's forward.</summary>
    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        public float fieldOfView = 60f;
        internal float nearClipPlane = 0.3f;

        internal Camera() { cameras.Add(this); }

        float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                cameras.RemoveAll(c => c.destroyed);
                foreach (Camera c in cameras)
                    if (c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>The point in the camera's frame: x right, y up, z depth along forward.</summary>
        Vector3 Local(Vector3 position)
        {
            return Quaternion.Inverse(transform.rotation) * (position - transform.position);
        }

        float HalfHeight(float depth) { return depth * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

        /// <summary>0..1 across the view from its bottom-left corner; z is the depth.</summary>
        Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Local(position);
            float depth = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            float h = HalfHeight(depth);
            return new Vector3(0.5f + p.x / (h * aspect) / 2, 0.5f + p.y / h / 2, p.z);
        }

        /// <summary>Pixels from the screen's bottom-left corner; z is the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        /// <summary>True when the sphere round the box is at least partly in view.</summary>
        internal bool Sees(Bounds box)
        {
            Vector3 p = Local(box.Middle);
            float radius = box.HalfSize.magnitude;
            if (p.z + radius < nearClipPlane) return false;
            float h = HalfHeight(Math.Max(p.z, nearClipPlane));
            return Math.Abs(p.x) <= h * aspect + radius && Math.Abs(p.y) <= h + radius;
        }
    }

    /// <summary>
    /// Something drawn: a unit box scaled by its transform. UpdateVisibility, once a frame, decides
    /// isVisible from the main camera and sends OnBecameVisible / OnBecameInvisible on a change.
    /// </summary>
    public class Renderer : Component
    {
        static readonly List<Renderer> renderers = new List<Renderer>();
        internal bool enabled { get; set; } = true;
        [NonSerialized] bool visible;

        internal Renderer() { renderers.Add(this); }

        internal bool isVisible { get { return visible; } }

        internal Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }

        internal static void UpdateVisibility()
        {
            renderers.RemoveAll(r => r.destroyed);
            Camera camera = Camera.main;
            foreach (Renderer r in renderers.ToArray())
            {
                if (r.destroyed) continue;
                bool shown = r.enabled && r.gameObject.activeInHierarchy && camera != null && camera.Sees(r.bounds);
                if (shown == r.visible) continue;
                r.visible = shown;
                foreach (Component c in r.gameObject.Components.ToArray())
                    if (c is MonoBehaviour mb && mb.live && !mb.destroyed)
                        PlayerLoop.Invoke(mb, shown ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public enum TextureFormat { ARGB32 }

    /// <summary>A pixel buffer, row 0 at the bottom.</summary>
    public class Texture : Object
    {
        // What the stand-in shows where a real picture would be: a plain sky blue.
        internal static readonly Color Blank = new Color(0.19f, 0.3f, 0.47f, 1f);
        internal Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        internal Texture(int width, int height, Color fill)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            Array.Fill(pixels, fill);
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height, Blank) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : base(width, height, Blank) { }

        /// <summary>
        /// Copies the source rectangle of RenderTexture.active (the blank screen when there is
        /// none) into this texture at (destX, destY).
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Texture from = RenderTexture.active;
            int x0 = (int)source.x, y0 = (int)source.y;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = x0 + x, sy = y0 + y, dx = destX + x, dy = destY + y;
                    if (dx < 0 || dy < 0 || dx >= width || dy >= height) continue;
                    Color c = Blank;
                    if (from != null)
                    {
                        if (sx < 0 || sy < 0 || sx >= from.width || sy >= from.height) continue;
                        c = from.pixels[sy * from.width + sx];
                    }
                    pixels[dy * width + dx] = c;
                }
        }

        /// <summary>The pixels are used as they are; nothing to upload.</summary>
        public void Apply() { }

        /// <summary>An 8-bit RGBA PNG of the pixels.</summary>
        public byte[] EncodeToPNG() { return Png.Encode(width, height, pixels); }
    }

    /// <summary>A render target; with no camera drawing, it holds the blank picture.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) : base(width, height, Blank) { }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a PNG of the screen's size at once; the screen is the blank picture.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int scale = Math.Max(1, superSize);
            var screen = new Texture2D(Screen.width * scale, Screen.height * scale);
            string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(filename, screen.EncodeToPNG());
        }
    }

    /// <summary>Editor drawing helpers: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }

    /// <summary>Writes PNG files: 8-bit RGBA, no filtering, zlib compressed.</summary>
    static class Png
    {
        static uint[] crcTable;

        internal static byte[] Encode(int width, int height, Color[] pixels)
        {
            var raw = new byte[(width * 4 + 1) * height];
            int at = 0;
            for (int y = height - 1; y >= 0; y--)
            {
                raw[at++] = 0;
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    raw[at++] = Byte(c.r);
                    raw[at++] = Byte(c.g);
                    raw[at++] = Byte(c.b);
                    raw[at++] = Byte(c.a);
                }
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte Byte(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var block = new byte[data.Length + 12];
            BigEndian(block, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) block[4 + i] = (byte)type[i];
            Array.Copy(data, 0, block, 8, data.Length);
            BigEndian(block, data.Length + 8, Crc(block, 4, data.Length + 4));
            s.Write(block, 0, block.Length);
        }

        /// <summary>CRC-32 (polynomial 0xEDB88320) of the chunk's type and data.</summary>
        static uint Crc(byte[] b, int start, int length)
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
            for (int i = start; i < start + length; i++) crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
