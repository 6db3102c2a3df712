// Stand-in for UnityEngine's ImageConversion (the Unity engine is not here): LoadImage keeps the
// bytes and reads the size from a PNG header; EncodeToPNG gives those bytes back, or a blank PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class ImageConversion
    {
        private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            // Only PNG is recognised, and its pixels are never decoded, so the width and height
            // come from the IHDR fields alone. Unity also decodes JPG, which here fails like any
            // other data.
            if (IsPng(data))
            {
                tex.m_Width = ReadInt(data, 16);
                tex.m_Height = ReadInt(data, 20);
                tex.m_Encoded = (byte[])data.Clone();
                return true;
            }
            // Unity shows an 8x8 "missing" picture for data it cannot decode.
            tex.m_Width = 8;
            tex.m_Height = 8;
            tex.m_Encoded = null;
            return false;
        }

        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            // markNonReadable is ignored here. In Unity, true drops the CPU copy of the pixels
            // after upload.
            return LoadImage(tex, data);
        }

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            // Unity encodes the texture's current pixels, whereas here the bytes last loaded come
            // back unchanged.
            if (tex.m_Encoded != null)
            {
                return (byte[])tex.m_Encoded.Clone();
            }
            return BlankPng(Math.Max(1, tex.width), Math.Max(1, tex.height));
        }

        private static bool IsPng(byte[] data)
        {
            if (data == null || data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < PngSignature.Length; i++)
            {
                if (data[i] != PngSignature[i])
                {
                    return false;
                }
            }
            return data[12] == 'I' && data[13] == 'H' && data[14] == 'D' && data[15] == 'R';
        }

        private static int ReadInt(byte[] d, int at)
        {
            return (d[at] << 24) | (d[at + 1] << 16) | (d[at + 2] << 8) | d[at + 3];
        }

        // A transparent RGBA image of the given size.
        private static byte[] BlankPng(int width, int height)
        {
            MemoryStream png = new MemoryStream();
            png.Write(PngSignature, 0, PngSignature.Length);
            byte[] ihdr = new byte[13];
            WriteInt(ihdr, 0, width);
            WriteInt(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            WriteChunk(png, "IHDR", ihdr);
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteInt(byte[] d, int at, int v)
        {
            d[at] = (byte)(v >> 24);
            d[at + 1] = (byte)(v >> 16);
            d[at + 2] = (byte)(v >> 8);
            d[at + 3] = (byte)v;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            WriteInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                body[i] = (byte)type[i];
            }
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            byte[] crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(body));
            s.Write(crc, 0, 4);
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
