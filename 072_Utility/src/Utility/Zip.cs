using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Utility
{
    /// <summary>Zip archives through SharpZipLib: files, folders and in-memory streams, with optional password (AES-256).</summary>
    public class Zip
    {
        /// <summary>Packs one file (by its name only) into zipFileName, replacing an old archive.</summary>
        public static void ZipFile(string fileName, string zipFileName, bool zip64)
        {
            Pack(zipFileName, null, zip64, zs => AddFile(zs, fileName, null));
        }

        /// <summary>As ZipFile, protected by the password (none when empty).</summary>
        public static void ZipFile(string fileName, string zipFileName, string password)
        {
            Pack(zipFileName, password, false, zs => AddFile(zs, fileName, password));
        }

        /// <summary>Packs the file beside itself, with the extension changed to .zip.</summary>
        public static void ZipFile(string fileName)
        {
            ZipFile(fileName, Path.ChangeExtension(fileName, ".zip"), false);
        }

        /// <summary>Packs the stream's content as the entry entryName into zipFileName, with the archive comment.</summary>
        public static void ZipFile(Stream stream, string entryName, string zipFileName, string comment)
        {
            Pack(zipFileName, null, false, zs =>
            {
                if (!string.IsNullOrEmpty(comment)) zs.SetComment(comment);
                zs.PutNextEntry(new ZipEntry(entryName));
                stream.CopyTo(zs);
                zs.CloseEntry();
            });
        }

        /// <summary>Packs the file into fileName + ".zip".</summary>
        public static void ZipFileB(string fileName)
        {
            ZipFile(fileName, fileName + ".zip", false);
        }

        /// <summary>Packs the folder and its subfolders; fileFilter is a SharpZipLib filter (all files when empty).</summary>
        public static void ZipFolder(string folder, string password, string zipFileName, string fileFilter)
        {
            if (File.Exists(zipFileName)) File.Delete(zipFileName);
            var fz = new FastZip { Password = string.IsNullOrEmpty(password) ? null : password, CreateEmptyDirectories = true };
            if (!string.IsNullOrEmpty(password)) fz.EntryEncryptionMethod = ZipEncryptionMethod.AES256;
            fz.CreateZip(zipFileName, folder, true, string.IsNullOrEmpty(fileFilter) ? null : fileFilter);
        }

        /// <summary>Extracts the archive into the folder (created when missing), keeping its subfolders.</summary>
        public static void Unzip(string zipFileName, string folder, string password = null)
        {
            new FastZip { Password = password }.ExtractZip(zipFileName, folder, null);
        }

        /// <summary>A password-protected archive (AES-256) holding the stream's content as "documento.pdf".</summary>
        public static MemoryStream EncriptMemoryStream(MemoryStream stream, string password)
        {
            var output = new MemoryStream();
            using (var zs = new ZipOutputStream(output) { IsStreamOwner = false, Password = password })
            {
                zs.PutNextEntry(new ZipEntry("documento.pdf") { AESKeySize = 256 });
                var data = stream.ToArray();
                zs.Write(data, 0, data.Length);
                zs.CloseEntry();
            }
            output.Position = 0;
            return output;
        }

        private static void Pack(string zipFileName, string password, bool zip64, System.Action<ZipOutputStream> fill)
        {
            if (File.Exists(zipFileName)) File.Delete(zipFileName);
            using (var zs = new ZipOutputStream(File.Create(zipFileName)))
            {
                zs.UseZip64 = zip64 ? UseZip64.On : UseZip64.Off;
                if (!string.IsNullOrEmpty(password)) zs.Password = password;
                fill(zs);
            }
        }

        private static void AddFile(ZipOutputStream zs, string fileName, string password)
        {
            var entry = new ZipEntry(Path.GetFileName(fileName)) { DateTime = File.GetLastWriteTime(fileName) };
            if (!string.IsNullOrEmpty(password)) entry.AESKeySize = 256;
            zs.PutNextEntry(entry);
            using (var fs = File.OpenRead(fileName)) fs.CopyTo(zs);
            zs.CloseEntry();
        }
    }
}
