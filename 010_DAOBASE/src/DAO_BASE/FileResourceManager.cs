/*
 * Reads named resources as UTF-8 text from the "xslt" folder under the application base directory
 * and returns an empty string when the file is missing. add and remove change nothing and report
 * true.
 */
using Elvetia.Millewin.Contract;
using System;
using System.IO;
using System.Text;

namespace DAO_BASE
{
    public class FileResourceManager : IResourceManager
    {
        public string getResource(string key)
        {
            string resourcePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.IO.Path.Combine("xslt", key));
            if (File.Exists(resourcePath))
            {
                return File.ReadAllText(resourcePath, Encoding.UTF8);
            }
            return string.Empty;

        }
        public bool remove(string key)
        {
            return true;
        }
        public bool add(string key, string value, bool replace = false)
        {
            return true;
        }
    }
}
