/*
 * Reads install settings from the local machine registry: the program folder listed under its App
 * Paths entry, and image folder values from an OPZIONI key. GetOpzioniValue opens OPZIONI
 * read-only for each lookup and yields null when the key or value is absent. GetRegKeyOpzioni
 * opens the same key writable and creates it first if needed. Errors from the registry are passed
 * on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using System.IO;
using Microsoft.Win32;

namespace Utility
{
    public class RegistryUtility
    {
        public static string GetAppPath()
        {
            string res = null;
            try
            {
                // The key is opened read-only; if it is absent, res stays null.
                RegistryKey ak = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\MILLEWIN.EXE", false);

                if (ak != null)
                {
                    object objSavedCaseSensitive = ak.GetValue("Path");
                    if (objSavedCaseSensitive != null)
                    {
                        string path = objSavedCaseSensitive.ToString();
                        if (!string.IsNullOrEmpty(path))
                        {
                            // Path may list several folders separated by semicolons, and only the
                            // first is kept, so "C:\A;C:\B" gives "C:\A".
                            if (path.Contains(";"))
                            {
                                res = path.Substring(0, path.IndexOf(";"));
                            }
                            else
                            {
                                res = path;
                            }
                        }
                    }
                }
                // A folder that is not on disk becomes null, so callers get an existing directory
                // or null.
                if (!string.IsNullOrEmpty(res) && !Directory.Exists(res))
                {
                    res = null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return res;
        }
        /// <summary>
        /// Returns the OPZIONI key and creates it when absent. The parent Elvetia-Dedalus key
        /// must already exist.
        /// </summary>
        public static RegistryKey GetRegKeyOpzioni()
        {
            try
            {
                RegistryKey k1, k2, k3;
                k1 = Registry.LocalMachine;
                k2 = k1.OpenSubKey(@"SOFTWARE\Elvetia-Dedalus", true);
                k3 = k1.OpenSubKey(@"SOFTWARE\Elvetia-Dedalus\OPZIONI", true);
                // When OPZIONI is missing it is created through the parent key and then opened
                // again for writing; the returned key is left open for the caller to dispose.
                if (k3 == null)
                {
                    k2.CreateSubKey("OPZIONI");
                    k3 = k1.OpenSubKey(@"SOFTWARE\Elvetia-Dedalus\OPZIONI", true);
                }
                return k3;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private static object GetOpzioniValue(string name)
        {
            // The key is disposed once the value is read.
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Dedalus\OPZIONI", false))
            {
                return k == null ? null : k.GetValue(name);
            }
        }
        public static string GetMainImagePathFromRegistry()
        {
            // An absent ImgDir value gives an empty string, not null.
            string parPath = "";
            try
            {
                object objectVal = GetOpzioniValue("ImgDir");
                if (objectVal != null)
                {
                    parPath = objectVal.ToString();
                }
            }
            catch (System.Exception c)
            {
                throw c;
            }
            return parPath;
        }
        public static List<string> ImageAdditionalPaths()
        {
            List<string> resLst = new List<string>();
            try
            {
                object objectValImg1 = GetOpzioniValue("imgscr1");
                if (objectValImg1 != null)
                {
                    string PathImg = objectValImg1.ToString();
                    if (!string.IsNullOrWhiteSpace(PathImg))
                    {
                        // Each segment up to a semicolon is upper-cased and added, keeping empty
                        // ones; a trailing empty segment is dropped, so "c:\a;;d:\b;" gives
                        // "C:\A", "" and "D:\B".
                        while (PathImg.Contains(";"))
                        {
                            string pathTmp = PathImg.Substring(0, PathImg.IndexOf(";"));
                            resLst.Add(pathTmp.ToUpperInvariant());
                            PathImg = PathImg.Substring(PathImg.IndexOf(";")+1);
                        }
                        if (PathImg.Length>0)
                        {
                            resLst.Add(PathImg.ToUpperInvariant());
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return resLst;
        }
    }
}
