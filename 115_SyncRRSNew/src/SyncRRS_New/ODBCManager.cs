/*
 * Reads ODBC driver and data source definitions from the Windows registry and turns them into
 * ODBCDriver and ODBCDSN objects. Every lookup goes through OpenComplexSubKey, which walks a
 * backslash-separated path one key at a time and yields null when any part is missing.
 * GetUserDSNList takes the DSN names listed under the current user's ODBC Data Sources key and
 * builds each entry with GetDSN from its own key. It keeps only the entries whose driver name
 * matches. The class has only static members and a private constructor, so it is never
 * instantiated.
 */
namespace SyncRRS_New
{
    using Microsoft.Win32;
    using System;
    using System.Collections;

    public class ODBCManager
    {
        private const string ODBC_LOC_IN_REGISTRY = @"SOFTWARE\ODBC\";
        private const string ODBC_INI_LOC_IN_REGISTRY = @"SOFTWARE\ODBC\ODBC.INI\";
        private const string DSN_LOC_IN_REGISTRY = @"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources\";
        private const string ODBCINST_INI_LOC_IN_REGISTRY = @"SOFTWARE\ODBC\ODBCINST.INI\";
        private const string ODBC_DRIVERS_LOC_IN_REGISTRY = @"SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers\";

        private ODBCManager()
        {
        }

        /// <summary>
        /// Opens the driver's key under ODBCINST.INI in HKLM and copies each value name, and the
        /// string form of its data, into two parallel arrays that ODBCDriver.ParseForDriver
        /// receives. Returns null when the key does not exist.
        /// </summary>
        public static ODBCDriver GetODBCDriver(string driverName)
        {
            int index = 0;
            ODBCDriver driver = null;
            string[] infoNames = null;
            string[] infoValues = null;
            RegistryKey driverKey = null;

            driverKey = OpenComplexSubKey(Registry.LocalMachine, ODBCINST_INI_LOC_IN_REGISTRY + driverName, false);
            if (driverKey != null)
            {
                infoNames = driverKey.GetValueNames();
                infoValues = new string[infoNames.Length];
                foreach (string s in infoNames)
                {
                    infoValues[index] = driverKey.GetValue(s).ToString();
                    ++index;
                }
                driver = ODBCDriver.ParseForDriver(driverName, infoNames, infoValues);

                driverKey.Close();
            }

            return driver;
        }

        /// <summary>
        /// Only HKEY_CURRENT_USER is searched, so DSNs defined under HKLM are not listed.
        /// </summary>
        public static ODBCDSN[] GetUserDSNList(string driverName)
        {
            return GetDSNList(Registry.CurrentUser, driverName);
        }

        /// <summary>
        /// Returns null only for a null base key; a missing list key or no matching DSN gives an
        /// empty array. The driver-name comparison is exact and case-sensitive.
        /// </summary>
        private static ODBCDSN[] GetDSNList(RegistryKey baseKey, string driverName)
        {
            ArrayList dsnList = new ArrayList();
            ODBCDSN[] dsnArray = new ODBCDSN[0];
            RegistryKey listKey = null;

            if (baseKey == null)
            {
                return null;
            }

            listKey = OpenComplexSubKey(baseKey, DSN_LOC_IN_REGISTRY, false);
            if (listKey != null)
            {
                string[] dsnKeyNames = listKey.GetValueNames();

                if (dsnKeyNames != null)
                { 
                    foreach (string s in dsnKeyNames)
                    {
                        // Each value name under ODBC Data Sources is a DSN name; GetDSN reopens
                        // that list key to read the DSN's driver.
                        ODBCDSN dsnEntry = GetDSN(baseKey, s);
                        if (dsnEntry != null)
                        {
                            if (dsnEntry.GetDSNDriverName() == driverName)
                            {
                                dsnList.Add(dsnEntry);
                            }
                        }
                    }

                    if (dsnList.Count > 0)
                    {
                        dsnArray = new ODBCDSN[dsnList.Count];
                        dsnList.CopyTo(dsnArray, 0);
                    }
                }

                listKey.Close();
            }

            return dsnArray;
        }

        private static ODBCDSN GetDSN(RegistryKey baseKey, string dsnName)
        {
            int index = 0;
            string driverMenomic = null;
            RegistryKey basekeyDSList = null;
            RegistryKey dsnKey = null;
            string[] infoNames = null;
            string[] infoValues = null;
            ODBCDSN dsnEntry = null;

            basekeyDSList = OpenComplexSubKey(baseKey, DSN_LOC_IN_REGISTRY, false);
            if (basekeyDSList != null)
            {
                // The value data stored under the DSN name is its driver name, passed to
                // ParseForODBCDSN alongside the DSN's own values.
                driverMenomic = basekeyDSList.GetValue(dsnName).ToString();

                basekeyDSList.Close();
            }

            // If the DSN has no key under ODBC.INI, null is returned and GetDSNList skips the
            // entry.
            dsnKey = OpenComplexSubKey(baseKey, ODBC_INI_LOC_IN_REGISTRY + dsnName, false);
            if (dsnKey != null)
            {
                infoNames = dsnKey.GetValueNames();
                infoValues = new string[infoNames.Length];
                foreach (string s in infoNames)
                {
                    infoValues[index] = dsnKey.GetValue(s).ToString();
                    ++index;
                }
                dsnEntry = ODBCDSN.ParseForODBCDSN(dsnName, driverMenomic, infoNames, infoValues);

                dsnKey.Close();
            }

            return dsnEntry;
        }

        /// <summary>
        /// Opens each segment in turn with the same writable flag. Empty segments are skipped, so
        /// the trailing backslash in the path constants is harmless: "SOFTWARE\ODBC\" opens
        /// SOFTWARE, then ODBC, then ignores the empty tail. A null path returns baseKey itself.
        /// </summary>
        public static RegistryKey OpenComplexSubKey(RegistryKey baseKey, string complexKeyStr, bool writable)
        {
            int indexOne = 0;
            int indexTwo = 0;
            string subKeyName = complexKeyStr;
            RegistryKey keyOfInterest = baseKey;

            if (baseKey == null)
            {
                return null;
            }

            if (complexKeyStr == null)
            {
                return keyOfInterest;
            }

            try
            {
                do
                {
                    indexTwo = complexKeyStr.IndexOf(@"\", indexOne);
                    if (indexTwo != -1)
                    {
                        subKeyName = complexKeyStr.Substring(indexOne, indexTwo - indexOne);
                        indexOne = indexTwo + 1;
                    }
                    else
                    {
                        subKeyName = complexKeyStr.Substring(indexOne);
                    }

                    if (!subKeyName.Equals(string.Empty))
                    {
                        // A missing segment makes OpenSubKey return null. The next segment then
                        // throws on the null key, and the empty catch swallows it, so the result
                        // is null in both cases.
                        keyOfInterest = keyOfInterest.OpenSubKey(subKeyName, writable);
                    }

                } while (indexTwo != -1);
            }
            catch { }

            return keyOfInterest;
        }
    }
}
