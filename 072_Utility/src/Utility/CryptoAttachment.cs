using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Utility
{
    /// <summary>
    /// Encryption of attachment files on the share (GestioneAllegatiLib, ExportPatient, HealthBook,
    /// MillewinExporter). An encrypted file starts with a marker, then a salt and an IV, then the
    /// AES-CBC body; the key is derived from the product secret and the salt. A file without the
    /// marker is a plain file.
    /// </summary>
    public class CryptoAttachment
    {
        private static readonly byte[] Marker = Encoding.ASCII.GetBytes("MWATTENC1");
        private const string Secret = "Elvetia-Teltaza/Allegati";
        private const int SaltSize = 16;

        public void EncryptFile(string inputFile, string outputFile)
        {
            using (var fsIn = new FileStream(inputFile, FileMode.Open, FileAccess.Read))
                EncryptFile(fsIn, outputFile);
        }

        /// <summary>Encrypts the stream from its current position into the output file.</summary>
        public void EncryptFile(Stream fsIn, string outputFile)
        {
            using (var fsOut = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                Encrypt(fsIn, fsOut);
        }

        /// <summary>Encrypts the file in place (an already encrypted file is left as it is).</summary>
        public void EncryptFile(string inputFile)
        {
            var plain = new MemoryStream(File.ReadAllBytes(inputFile));
            if (IsEncrypted(plain))
                return;
            using (var fsOut = new FileStream(inputFile, FileMode.Create, FileAccess.Write))
                Encrypt(plain, fsOut);
        }

        public void DecryptFile(string inputFile, string outputFile)
        {
            using (Stream plain = GetDecryptedStream(inputFile))
            using (var fsOut = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                plain.CopyTo(fsOut);
        }

        /// <summary>The plain content of the file (a plain file as it is), in memory from position 0.</summary>
        public Stream GetDecryptedStream(string inputFile)
        {
            using (var fsIn = new FileStream(inputFile, FileMode.Open, FileAccess.Read))
            {
                var header = new byte[Marker.Length];
                if (fsIn.Read(header, 0, header.Length) != header.Length || !header.SequenceEqual(Marker))
                    return new MemoryStream(File.ReadAllBytes(inputFile));
                var salt = new byte[SaltSize];
                var iv = new byte[16];
                fsIn.Read(salt, 0, salt.Length);
                fsIn.Read(iv, 0, iv.Length);
                var ms = new MemoryStream();
                using (Aes aes = NewAes(salt, iv))
                using (var cs = new CryptoStream(fsIn, aes.CreateDecryptor(), CryptoStreamMode.Read))
                    cs.CopyTo(ms);
                ms.Position = 0;
                return ms;
            }
        }

        /// <summary>True when the stream starts with the marker; a seekable stream is put back where it was.</summary>
        public bool IsEncrypted(Stream cs)
        {
            long start = cs.CanSeek ? cs.Position : 0;
            if (cs.CanSeek)
                cs.Position = 0;
            var header = new byte[Marker.Length];
            int read = 0, n;
            while (read < header.Length && (n = cs.Read(header, read, header.Length - read)) > 0)
                read += n;
            if (cs.CanSeek)
                cs.Position = start;
            return read == header.Length && header.SequenceEqual(Marker);
        }

        private static void Encrypt(Stream plain, Stream output)
        {
            var salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            using (Aes aes = NewAes(salt, null))
            {
                output.Write(Marker, 0, Marker.Length);
                output.Write(salt, 0, salt.Length);
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var cs = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    plain.CopyTo(cs);
            }
        }

        private static Aes NewAes(byte[] salt, byte[] iv)
        {
            Aes aes = Aes.Create();
            using (var kdf = new Rfc2898DeriveBytes(Secret, salt, 10000))
                aes.Key = kdf.GetBytes(32);
            if (iv != null)
                aes.IV = iv;
            return aes;
        }
    }
}
