using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Utility;

namespace ExportPatient
{
    /// <summary>
    /// Writes a FilePackage: a zip holding each listed file under its bare name (the patient JSON
    /// files, the attachments, header.xml), optionally encrypted as a whole with CryptoAttachment
    /// (what the import checks with LogicEncryption.IsEncrypted).
    /// </summary>
    public class FilePackageWriter
    {
        private readonly FilePackage _package;

        public FilePackageWriter(FilePackage package)
        {
            _package = package;
        }

        /// <param name="removeTempFiles">delete afterwards the files marked tobedeleted</param>
        /// <param name="cipher">encrypt the package file</param>
        public void GeneratePackage(bool removeTempFiles, bool cipher)
        {
            var files = (_package.ContentFilePathList ?? Enumerable.Empty<FileDescriptor>()).ToList();
            string zipPath = cipher ? _package.FilePath + ".tmp" : _package.FilePath;
            if (File.Exists(zipPath))
                File.Delete(zipPath);
            using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                var names = new HashSet<string>();
                foreach (FileDescriptor f in files)
                {
                    string name = FilePackageReader.EntryName(f.filepathname);
                    if (names.Add(name))
                        zip.CreateEntryFromFile(f.filepathname, name);
                }
            }
            if (cipher)
            {
                new CryptoAttachment().EncryptFile(zipPath, _package.FilePath);
                File.Delete(zipPath);
            }
            if (removeTempFiles)
                foreach (FileDescriptor f in files.Where(f => f.tobedeleted && File.Exists(f.filepathname)))
                    File.Delete(f.filepathname);
        }
    }

    /// <summary>Reads the entries of a (plain) package file written by FilePackageWriter.</summary>
    public class FilePackageReader
    {
        private readonly string _path;

        public FilePackageReader(string path)
        {
            _path = path;
        }

        /// <summary>The file name of a path written with either separator.</summary>
        internal static string EntryName(string path)
        {
            return path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }

        public List<string> GetFilenameFileList()
        {
            using (ZipArchive zip = ZipFile.OpenRead(_path))
                return zip.Entries.Select(e => e.FullName).ToList();
        }

        public byte[] ExtractEntryInByteArray(string name)
        {
            using (ZipArchive zip = ZipFile.OpenRead(_path))
            {
                ZipArchiveEntry entry = zip.GetEntry(name) ?? throw new FileNotFoundException("Voce non presente nel pacchetto", name);
                using (Stream s = entry.Open())
                using (var ms = new MemoryStream())
                {
                    s.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }

        public string ExtractEntryInString(string name)
        {
            return Encoding.UTF8.GetString(ExtractEntryInByteArray(name));
        }
    }
}
