// Stand-in for UnityEngine.Texture, Texture2D and RenderTexture: sizes as data; PNG output is a blank image of that size.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        BGRA32 = 14,
    }

    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;

        public virtual int width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public virtual int height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public IntPtr GetNativeTexturePtr()
        {
            // Always IntPtr.Zero here; Unity returns the graphics API's handle for the texture.
            return IntPtr.Zero;
        }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
            format = TextureFormat.RGBA32;
        }

        /// <summary>
        /// mipChain, and linear in the overload below, are ignored; no mipmaps or colour-space
        /// setting are kept.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width;
            m_height = height;
            format = textureFormat;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_width = width;
            m_height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        public static Texture2D CreateExternalTexture(int width, int height, TextureFormat format, bool mipChain, bool linear, IntPtr nativeTex)
        {
            return new Texture2D(width, height, format, mipChain, linear);
        }

        /// <summary>
        /// Does nothing here; Unity points the texture at the given native texture.
        /// </summary>
        public void UpdateExternalTexture(IntPtr nativeTex)
        {
        }

        /// <summary>
        /// Does nothing, since this stub keeps no pixels; Unity uploads the pixel data to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        /// <summary>
        /// Copies nothing here, and nothing changes in the texture; Unity reads pixels from the
        /// active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        // Reads the size from PNG or JPEG data; the pixels themselves stay blank.
        public bool LoadImage(byte[] data)
        {
            return LoadImage(data, false);
        }

        /// <summary>
        /// markNonReadable is ignored and format never changes here, while Unity may switch the
        /// format after loading; on unreadable data only the size becomes 8x8 with blank pixels,
        /// where Unity fills the texture with a placeholder image.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            int w;
            int h;
            if (!ImageSize(data, out w, out h))
            {
                m_width = 8;
                m_height = 8;
                return false;
            }
            m_width = w;
            m_height = h;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            return BlankPng(Math.Max(1, m_width), Math.Max(1, m_height));
        }

        internal static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = 0;
            h = 0;
            if (d == null || d.Length < 24)
            {
                return false;
            }
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        i++;
                        continue;
                    }
                    int marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        // A valid PNG of the given size, every pixel transparent black.
        internal static byte[] BlankPng(int w, int h)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + w * 4];
                for (int y = 0; y < h; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            PutInt(ihdr, 0, w);
            PutInt(ihdr, 4, h);
            ihdr[8] = 8;
            ihdr[9] = 6;
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                head[4 + i] = (byte)type[i];
            }
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            crc = Crc(crc, head, 4, 4);
            crc = Crc(crc, data, 0, data.Length);
            crc ^= 0xFFFFFFFF;
            byte[] c = new byte[4];
            PutInt(c, 0, (int)crc);
            s.Write(c, 0, 4);
        }

        private static uint Crc(uint crc, byte[] data, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            m_width = width;
            m_height = height;
            this.depth = depth;
        }

        public int depth { get; set; }

        /// <summary>
        /// Returns true without allocating anything, and Release below frees nothing.
        /// </summary>
        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }
    }
}
