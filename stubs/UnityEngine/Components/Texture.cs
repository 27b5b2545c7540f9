// Stand-in for UnityEngine.Texture, Texture2D and TextureFormat: sizes and PNG bytes, no pixels drawn.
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
    }

    /// <summary>Base of textures: a size in pixels.</summary>
    public class Texture : Object
    {
        private protected int m_Width = 100;
        private protected int m_Height = 100;

        public virtual int width => m_Width;

        public virtual int height => m_Height;
    }

    /// <summary>
    /// A 2D texture. It keeps its size and, after LoadImage, the image bytes; pixels are not decoded.
    /// LoadImage reads the size from a PNG header (other data leaves the size as it was and returns false);
    /// EncodeToPNG gives the loaded PNG back, or a blank (transparent) PNG of the texture's size.
    /// Resources makes placeholders through the parameterless constructor (100 x 100).
    /// </summary>
    public class Texture2D : Texture
    {
        private byte[] m_Png;

        protected Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
                return false;
            m_Width = ReadBigEndian(data, 16);
            m_Height = ReadBigEndian(data, 20);
            m_Png = (byte[])data.Clone();
            return true;
        }

        public byte[] EncodeToPNG()
        {
            if (m_Png != null)
                return (byte[])m_Png.Clone();
            return BlankPng(Math.Max(1, m_Width), Math.Max(1, m_Height));
        }

        private static int ReadBigEndian(byte[] data, int offset) =>
            (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];

        /// <summary>A valid PNG of transparent RGBA pixels.</summary>
        private static byte[] BlankPng(int width, int height)
        {
            using var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            WriteBigEndian(header, 0, width);
            WriteBigEndian(header, 4, height);
            header[8] = 8; // bit depth
            header[9] = 6; // colour type RGBA
            WriteChunk(png, "IHDR", header);
            using (var raw = new MemoryStream())
            {
                using (var z = new ZLibStream(raw, CompressionLevel.Optimal, leaveOpen: true))
                {
                    var row = new byte[1 + width * 4]; // filter byte 0, then zero pixels
                    for (int y = 0; y < height; y++)
                        z.Write(row, 0, row.Length);
                }
                WriteChunk(png, "IDAT", raw.ToArray());
            }
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var length = new byte[4];
            WriteBigEndian(length, 0, data.Length);
            stream.Write(length);
            var typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
                typeAndData[i] = (byte)type[i];
            Buffer.BlockCopy(data, 0, typeAndData, 4, data.Length);
            stream.Write(typeAndData);
            var crc = new byte[4];
            WriteBigEndian(crc, 0, (int)Crc32(typeAndData));
            stream.Write(crc);
        }

        private static void WriteBigEndian(byte[] data, int offset, int value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return ~crc;
        }
    }
}
