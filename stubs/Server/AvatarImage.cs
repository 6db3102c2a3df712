// Stand-in for the game server: /avatar/<name>.png, a tiny PNG drawn in code (a colour taken from the name).
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace ServerStandIn
{
    /// <summary>
    /// Serves a 16x16 RGB PNG whose border takes MD5 bytes 0-2 of the name and whose central 8x8
    /// square takes bytes 3-5, so one name always gives one image. Each of the 16 rows is a zero
    /// filter byte plus 48 colour bytes (784 raw bytes), zlib-compressed into a single IDAT chunk.
    /// Every chunk is written as big-endian length, type, data, then a CRC-32 over type and data.
    /// </summary>
    public static class AvatarImage
    {
        public const string PathPrefix = "/avatar/";
        const int Size = 16;

        static readonly uint[] s_CrcTable = MakeCrcTable();

        public static StandInReply Get(StandInRequest req)
        {
            string name = Uri.UnescapeDataString(req.Path.Substring(PathPrefix.Length));
            byte[] png = Create(name);
            return StandInReply.Binary(png, "image/png", "png " + Size + "x" + Size + " " + png.Length + " bytes");
        }

        /// <summary>A 16x16 RGB PNG: a border and a centre in two colours derived from the seed.</summary>
        public static byte[] Create(string seed)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(seed ?? ""));
            var raw = new byte[Size * (1 + Size * 3)];
            int p = 0;
            for (int y = 0; y < Size; y++)
            {
                raw[p++] = 0; // filter: none
                for (int x = 0; x < Size; x++)
                {
                    bool centre = x >= 4 && x < Size - 4 && y >= 4 && y < Size - 4;
                    int o = centre ? 3 : 0;
                    raw[p++] = hash[o];
                    raw[p++] = hash[o + 1];
                    raw[p++] = hash[o + 2];
                }
            }

            byte[] compressed;
            using (var ms = new MemoryStream())
            {
                using (var z = new ZLibStream(ms, CompressionLevel.Optimal, true))
                {
                    z.Write(raw, 0, raw.Length);
                }
                compressed = ms.ToArray();
            }

            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(0), Size);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Size);
            header[8] = 8;  // bit depth
            header[9] = 2;  // colour type: RGB
            header[10] = 0; // compression
            header[11] = 0; // filter
            header[12] = 0; // interlace

            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", Array.Empty<byte>());
                return png.ToArray();
            }
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var four = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(four, data.Length);
            stream.Write(four);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            stream.Write(typeBytes);
            stream.Write(data);
            uint crc = Crc(typeBytes, 0xFFFFFFFFu);
            crc = Crc(data, crc) ^ 0xFFFFFFFFu;
            BinaryPrimitives.WriteUInt32BigEndian(four, crc);
            stream.Write(four);
        }

        static uint Crc(byte[] bytes, uint crc)
        {
            foreach (byte b in bytes)
            {
                crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }

        static uint[] MakeCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
