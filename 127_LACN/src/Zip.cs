/*
 * Compresses a single file into a new zip archive with SharpZipLib's FastZip. One overload sets
 * Zip64 on or off, and the other sets a password and leaves Zip64 at the library default.
 */
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Text.RegularExpressions;

namespace LACN
{
    public class Zip
    {
        public static void ZipFile(string Filename, string Zipfilename, bool Zip64)
        {
            #region ZipFile (no-password)
            // Se esiste già, elimino il file zippato in precedenza
            if (File.Exists(Zipfilename))
            {
                // Removing an earlier archive first means the result holds only this file, never
                // entries left from a previous run.
                File.Delete(Zipfilename);
            }

            string floder = Path.GetDirectoryName(Filename);
            string file = Path.GetFileName(Filename);

            FastZipEvents evt = null;

            FastZip fastZip = new FastZip(evt);

            if (Zip64)
            {
                fastZip.UseZip64 = UseZip64.On;
            }
            else
            {
                fastZip.UseZip64 = UseZip64.Off;
            }

            // Not recursing, the filter matches only the exact file name at the end of a path,
            // after the start or a separator. Semicolons are escaped because FastZip's filter
            // treats an unescaped ';' as a separator between patterns.
            fastZip.CreateZip(Zipfilename, floder, false, @"(^|[\\/])" + Regex.Escape(file).Replace(";", @"\;") + "$");
            #endregion ZipFile (no-password)
        }
        public static void ZipFile(string filename, string zipfilename, string password)
        {
            #region ZipFile (password)
            if (File.Exists(zipfilename)){File.Delete(zipfilename);}
            string folder = Path.GetDirectoryName(filename);
            string file = Path.GetFileName(filename);
            FastZipEvents evt = null;
            // The same single-file filter as the other overload, with the entry encrypted using
            // the given password.
            new FastZip(evt) { Password = password }.CreateZip(zipfilename, folder, false, @"(^|[\\/])" + Regex.Escape(file).Replace(";", @"\;") + "$");
            #endregion ZipFile (password)
        }
    }
}
