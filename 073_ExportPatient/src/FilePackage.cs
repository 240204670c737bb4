/*
 * Plain data holders: FilePackage pairs a package path with its contained files, and each
 * FileDescriptor pairs one file path with a flag, set through its constructor, marking it for
 * deletion.
 */
using System.Collections;
using System.IO.Compression;
using System.Collections.Generic;

namespace ExportPatient
{
	public class FilePackage
    {
        public FilePackage()
        {
        }

        public string FilePath
        {
            get; set;
        }
        public IEnumerable<FileDescriptor> ContentFilePathList
        {
            get; set;
        }
    }

    public struct FileDescriptor
    {
        public string filepathname;
        public bool tobedeleted;
        public FileDescriptor(string path, bool ifdel)
        {
            this.filepathname = path;
            this.tobedeleted = ifdel;
        }
    }

}
