/*
 * Builds System.Version values from a dotted string or from a file's version resource.
 */
using System;
using System.Diagnostics;
namespace MilleUpdater
{
    public class VersionUtils {

        /// <summary>
        /// The Version constructor throws on null or text that isn't two to four dot-separated
        /// numbers.
        /// </summary>
        public static Version StrToVersion(string V) {
            return new Version(V);
        }
        /// <summary>
        /// Uses the file version parts, so parts 1, 2, 3 and 4 become version 1.2.3.4.
        /// </summary>
        public static Version GetVersion(string Filename) {
            FileVersionInfo vi = FileVersionInfo.GetVersionInfo(Filename);
            Version ver = new Version(
                vi.FileMajorPart, 
                vi.FileMinorPart, 
                vi.FileBuildPart, 
                vi.FilePrivatePart
            );
            return ver;
        }

    }
}
