using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Utility
{
    public static partial class GenericUtils
    {
        /// <summary>The database administrator's password kept in the file (beside the program when not rooted); empty when the file is missing.</summary>
        public static string recupera_parola(string fileName)
        {
            string path = Path.IsPathRooted(fileName) ? fileName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8).Trim() : string.Empty;
        }

        /// <summary>Marks a step of a maintenance run (backup/restore) in the trace.</summary>
        public static void fai_check(string step)
        {
            Trace.WriteLine("check: " + step + " " + DateTime.Now.ToString("s"));
        }
    }
}
