/*
 * Extracts each file entry of a zip archive into a folder with SharpZipLib, optionally using a
 * password. Each entry's target path is resolved and checked against the output folder before any
 * directory or file is created. An entry that resolves outside the folder stops extraction with an
 * IOException, and files already written stay in place. Directory entries are skipped, and missing
 * parent folders are created from the file paths. The archive is closed in finally, which also
 * closes its file stream.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace MilleUpdater
{
    public class ZipFileUtils
    {
        public static void ExtractZipFile(string archiveFilenameIn, string password, string outFolder)
        {
            ZipFile zf = null;
            
            try
            {
                // This stream is handed to ZipFile and closed through IsStreamOwner in the finally
                // block.
                FileStream fs = File.OpenRead(archiveFilenameIn);
                zf = new ZipFile(fs);
                if (!string.IsNullOrEmpty(password))
                {
                    zf.Password = password;     // AES encrypted entries are handled automatically
                }
                foreach (ZipEntry zipEntry in zf)
                {
                    if (!zipEntry.IsFile)
                    {
                        // Ignore directories
                        continue;
                    }
                    string entryFileName = zipEntry.Name;

                    byte[] buffer = new byte[4096];     // 4K is optimum
                    Stream zipStream = zf.GetInputStream(zipEntry);

                    string fullZipToPath = Path.Combine(outFolder, entryFileName);
                    // Example: outFolder "C:\out" and entry "..\x.txt" combine to
                    // "C:\out\..\x.txt", which resolves to "C:\x.txt". That does not start with
                    // "C:\out\", so the method throws.
                    if (!IsInsideFolder(outFolder, fullZipToPath))
                        throw new IOException(string.Concat("Percorso non valido nell'archivio (", entryFileName, ")"));
                    // An entry "a/b.txt" creates the "a" subfolder under outFolder before its file
                    // is written.
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    // Unzip file in buffered chunks. This is just as fast as unpacking
                    // to a buffer the full size of the file, but does not waste memory.
               
                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        // Copies the entry in 4096-byte chunks, so memory use does not grow with
                        // entry size.
                        StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    // Set before Close so the FileStream opened for the archive is shut as well.
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    // Ensure we release resources
                    zf.Close();          
                }
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty folder means the current directory, the same base a relative Path.Combine
            // result resolves against.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator stops "C:\out2\f" from passing as inside "C:\out".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // The comparison ignores case, so "C:\OUT\f" counts as inside "c:\out".
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
