using System.IO;

namespace SharpDocumentalAuthClientLib.Utilities
{
    /// <summary>
    /// File helpers for the upload calls: the bytes of a file and the MIME type sent with them.
    /// </summary>
    public class FileUtilities
    {
        public static byte[] readFile(string path)
        {
            return File.ReadAllBytes(path);
        }

        public static string GetMimeType(string fileName)
        {
            return System.Web.MimeMapping.GetMimeMapping(fileName);
        }
    }
}
