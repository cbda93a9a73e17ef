// Stand-in for the Xamarin Media plugin (Plugin.Media): makes the blank image a taken photo holds,
// an all-white 8-bit grayscale PNG.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Plugin.Media
{
    static class PlaceholderImage
    {
        static readonly uint[] crcTable = MakeCrcTable();

        public static byte[] WhitePng(int width, int height)
        {
            // Each row is filter type 0 followed by one byte a pixel.
            var rows = new byte[(width + 1) * height];
            for (var i = 0; i < rows.Length; i++)
            {
                rows[i] = i % (width + 1) == 0 ? (byte)0 : (byte)0xFF;
            }

            var header = new MemoryStream();
            WriteBigEndian(header, (uint)width);
            WriteBigEndian(header, (uint)height);
            header.Write(new byte[] { 8, 0, 0, 0, 0 }, 0, 5);

            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            WriteChunk(png, "IHDR", header.ToArray());
            WriteChunk(png, "IDAT", ZLib(rows));
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // A zlib stream: header, deflate data, Adler-32 of the data.
        static byte[] ZLib(byte[] data)
        {
            var output = new MemoryStream();
            output.WriteByte(0x78);
            output.WriteByte(0x9C);
            using (var deflate = new DeflateStream(output, CompressionLevel.Optimal, true))
            {
                deflate.Write(data, 0, data.Length);
            }

            uint a = 1, b = 0;
            foreach (var value in data)
            {
                a = (a + value) % 65521;
                b = (b + a) % 65521;
            }
            WriteBigEndian(output, (b << 16) | a);
            return output.ToArray();
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            var typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            data.CopyTo(typeAndData, 4);

            WriteBigEndian(png, (uint)data.Length);
            png.Write(typeAndData, 0, typeAndData.Length);
            WriteBigEndian(png, Crc(typeAndData));
        }

        static void WriteBigEndian(Stream stream, uint value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        static uint Crc(byte[] data)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var value in data)
            {
                crc = crcTable[(crc ^ value) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }

        static uint[] MakeCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                var c = n;
                for (var k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
