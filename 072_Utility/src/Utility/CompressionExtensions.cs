using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Utility
{
    /// <summary>Text exchanged with the sync servers as base 64 of its GZip-compressed UTF-8 bytes.</summary>
    public static class CompressionExtensions
    {
        public static string CompressedBase64String(this string text)
        {
            var data = Encoding.UTF8.GetBytes(text ?? string.Empty);
            using (var ms = new MemoryStream())
            {
                using (var gz = new GZipStream(ms, CompressionMode.Compress)) gz.Write(data, 0, data.Length);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string UncompressedString(this string compressedBase64)
        {
            using (var gz = new GZipStream(new MemoryStream(Convert.FromBase64String(compressedBase64)), CompressionMode.Decompress))
            using (var r = new StreamReader(gz, Encoding.UTF8))
                return r.ReadToEnd();
        }
    }
}
