/*
 * Static helpers gather machine and file information for the updater: an MD5 hex digest of a file,
 * a case-insensitive check for running processes, the .NET Framework versions recorded in the
 * registry, an optional web proxy, and the antivirus products reported by WMI. The methods share
 * no state and can be called in any order; each builds and returns its own result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace MilleUpdater
{
    public class GenericUtils
    {
        public static string GetMD5HashFromFile(string fileName)
        {

            // Opened with FileShare.ReadWrite so the hash can be taken even while another process
            // holds the file open for writing.
            FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(file);
            file.Close();

            // Each byte becomes two lowercase hex digits, so the 16-byte MD5 digest yields a
            // 32-character string.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Matches by substring and ignores case, so passing "note" returns true while a process
        /// named "notepad" is running.
        /// </summary>
        public static bool IsProcessRunning(string name)
        {
            //check all processes on this machine
            foreach (Process process in Process.GetProcesses())
                if (process.ProcessName.ToLower().Contains(name.ToLower()))
                    return true;
            return false;
        }

        public static List<KeyValuePair<string, string>> NetFrameworkList()
        {
            List<KeyValuePair<string, string>> dictionary = new List<KeyValuePair<string, string>>();
            using (Microsoft.Win32.RegistryKey ndpKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP"))
            {
                if (ndpKey != null)
                {
                    string[] names = ndpKey.GetSubKeyNames();
                    // pos counts only entries actually added, so keys stay consecutive
                    // (netframework_0, netframework_1, ...) even when subkeys are skipped.
                    int pos = 0;

                    foreach (string key in names)
                    {
                        if (!key.StartsWith("v"))
                        {
                            continue;
                        }

                        Microsoft.Win32.RegistryKey subkey = ndpKey.OpenSubKey(key);
                        string version = subkey.GetValue("Version", "").ToString();

                        // With no Version value on the subkey, its Client subkey is read instead;
                        // a missing Client skips the entry, but a Client without Version still
                        // adds an empty string.
                        if (string.IsNullOrEmpty(version))
                        {
                            Microsoft.Win32.RegistryKey client = subkey.OpenSubKey("Client");
                            if (client == null)
                            {
                                continue;
                            }
                            version = client.GetValue("Version", "").ToString();
                        }

                        dictionary.Add(new KeyValuePair<string, string>("netframework_" + pos, version));
                        pos++;
                    }
                    ndpKey.Close();
                }
            }
            // The list is empty when the NDP registry key does not exist.
            return dictionary;
        }

        /// <summary>
        /// Returns null when disabled or when address is empty; a created proxy bypasses local
        /// addresses.
        /// </summary>
        public static WebProxy SetProxy(string address, string pwd, string usr, bool enabled)
        {
            WebProxy proxy = null;
            if (enabled)
            {
                if (!string.IsNullOrEmpty(address))
                {
                    proxy = new WebProxy(address, true);

                    // Explicit credentials need both user name and password; if either is missing,
                    // the current user's default credentials are used.
                    if (!string.IsNullOrEmpty(usr) && !string.IsNullOrEmpty(pwd))
                    {
                        proxy.Credentials = new NetworkCredential(usr, pwd);
                    }
                    else
                    {
                        proxy.UseDefaultCredentials = true;
                    }
                }
            }
            return proxy;
        }

        public static List<String> GetAntiVirus()
        {

            List<String> retVal = new List<string>();
            string wmipathstr = @"root\SecurityCenter2";
            ManagementObjectSearcher antivirusChecker = new ManagementObjectSearcher(wmipathstr, "SELECT * FROM AntiVirusProduct");

            ManagementObjectCollection instances = antivirusChecker.Get();
            // Falls back to the older root\SecurityCenter namespace when SecurityCenter2 reports
            // no products.
            if (instances.Count == 0)
            {
                wmipathstr = @"root\SecurityCenter";
                antivirusChecker = new ManagementObjectSearcher(wmipathstr, "SELECT * FROM AntiVirusProduct");
                instances = antivirusChecker.Get();
            }

            foreach (ManagementObject instance in instances)
            {
                if (instance["displayName"] == null)
                    continue;

                // A display name already listed is skipped, so each product appears at most once.
                if (retVal.Contains(instance["displayName"].ToString()))
                    continue;

                if (instance["productState"] != null && !String.IsNullOrEmpty(instance["productState"].ToString()))
                {
                    //https://stackoverflow.com/questions/20770080/detect-windows-antivirus-product-with-productstate
                    int productStatus = Convert.ToInt32(instance["productState"]); //397568 = Defender abilitato e aggiornato
                    // Only a product whose productState equals exactly this value is listed; any
                    // other state is left out.
                    if (productStatus == 397568) // 397568
                        retVal.Add(instance["displayName"].ToString());
                }
            }

            // The result is never empty: with no matching product it holds a single placeholder
            // entry.
            if (retVal.Count == 0)
            {
                retVal.Add("Nessuno abilitato");
            }

            return retVal;
        }

    }
}
