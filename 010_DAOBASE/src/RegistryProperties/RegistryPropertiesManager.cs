/*
 * Reads and writes settings stored as registry values under HKEY_LOCAL_MACHINE, in a key whose
 * path is a base path joined directly to a serial. Reads open the key and, for each value name,
 * take the registry value; when the value is absent, they ask DAO_BASE.RGRegole for the option,
 * passing the key's full name. Overloads without a path supply
 * Properties.Resources.PathForNationProperties and forward to the full-path versions, so every
 * read ends in getResource or getResourceForASL and every write ends in the six-argument
 * setResourceForASL. A missing key is logged and returned as null, and a failed write is logged
 * and returned as false.
 */
using System;
using System.Collections.Generic;
using log4net;
using Elvetia.Millewin.Contract;
using Microsoft.Win32;

namespace RegistryProperties
{
    class RegistryPropertiesManager : IPropertiesManager
    {
        private static ILog log = LogManager.GetLogger(typeof(RegistryPropertiesManager));

        /// <summary>
        /// Falls back only when GetValue returns null. The fallback receives the name, null, the
        /// two caller strings in the order given, the key's full path including the
        /// HKEY_LOCAL_MACHINE prefix, and two empty strings.
        /// </summary>
        private static object GetRegistryValue(RegistryKey key,
            string name,
            string defaultRegions,
            string defaultLanguage)
        {
            object result = key.GetValue(name);

            if (result != null)
            {
                return result;
            }
            else
            {
                return DAO_BASE.RGRegole.get_opzione_rgregole_s(name,
                    null,
                    defaultRegions,
                    defaultLanguage,
                    key.Name,
                    string.Empty,
                    string.Empty);
            }
        }

        public Dictionary<string, object> getResource(string seriale, string niso, string regione)
        {
            return getResource(seriale, niso, regione, Properties.Resources.PathForNationProperties);
        }

        public Dictionary<string, object> getResource(string seriale, string niso, string regione, string mainPath)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            // The path is built by plain string concatenation, so the separator must come from
            // mainPath: a base of Software\App\ with serial 42 opens Software\App\42, while a base
            // of Software\App would open Software\App42.
            using (RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(
                        mainPath + seriale))
            {
                if (rootKey != null)
                {
                    // Adds one entry per value name in the key and does not read subkeys. Value
                    // names are unique within a key, so Add never meets a duplicate.
                    foreach (string name in rootKey.GetValueNames())
                    {
                        result.Add(name, GetRegistryValue(rootKey, name, niso, regione));
                    }

                    return result;
                }
                else
                {
                    // Callers get null rather than an empty dictionary when the key does not
                    // exist, so they must check for null before using the result.
                    log.Warn(Properties.Resources.SyncPropertyMsg + seriale);

                    return null;
                }
            }
        }

        public object getResourceForASL(string seriale,
            string name, string niso, string regione)
        {
            return this.getResourceForASL(seriale, name, niso, regione,
                Properties.Resources.PathForNationProperties);
        }

        public object getResourceForASL(string seriale,
            string name, string niso, string regione, string mainPath)
        {
            using (RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(
                        mainPath + seriale))
            {
                if (rootKey != null)
                {
                    // Looks up a single value with the same database fallback that getResource
                    // applies to every value name.
                    return GetRegistryValue(rootKey, name, niso, regione);
                }
                else
                {
                    log.Warn(Properties.Resources.SyncPropertyMsg + seriale);

                    return null;
                }
            }
        }

        public object getResourceForRegion(string seriale, string name, string regione)
        {
            return getResourceForRegion(seriale, name, regione,
                Properties.Resources.PathForNationProperties);
        }

        public object getResourceForRegion(string seriale,
            string name, string regione, string mainPath)
        {
            // Forwards regione in the niso position and null in the regione position of
            // getResourceForASL.
            return getResourceForASL(seriale, name, regione, null, mainPath);
        }

        public object getResourceForNation(string seriale, string name, string niso)
        {
            return getResourceForASL(seriale, name, null, null, niso);
        }

        public object getResourceForNation(string seriale, string name)
        {
            // Supplies the default base path and reaches getResourceForASL with null for both
            // region arguments.
            return getResourceForNation(seriale, name,
                Properties.Resources.PathForNationProperties);
        }

        public bool setResourceForNation(string seriale,
            string name, object value, string niso)
        {
            return this.setResourceForASL(seriale, name, null, null, value, niso);
        }

        public bool setResourceForNation(string seriale, string name, object value)
        {
            return this.setResourceForASL(seriale, name, null, null, value,
                Properties.Resources.PathForNationProperties);
        }

        public bool setResourceForRegion(string seriale, string name, string regione,
           object value, string mainPath)
        {
            return this.setResourceForASL(seriale, name, regione, null, value, mainPath);
        }

        public bool setResourceForRegion(string seriale, string name, string regione, object value)
        {
            return this.setResourceForASL(seriale, name, regione, null, value,
                Properties.Resources.PathForNationProperties);
        }

        public bool setResourceForASL(string seriale,
            string name, string region, string asl, object value)
        {
            return this.setResourceForASL(seriale, name, region, asl, value,
                Properties.Resources.PathForNationProperties);
        }

        public bool setResourceForASL(string seriale,
            string name, string region, string asl, object value, string mainPath)
        {
            try
            {
                // CreateSubKey opens the key for writing and creates it, along with any missing
                // parent keys, if it does not exist. Writing under HKEY_LOCAL_MACHINE usually
                // needs elevated rights, and a denial surfaces here as an exception.
                using (RegistryKey rootKey = Registry.LocalMachine.
                            CreateSubKey(mainPath + seriale))
                {
                    // The registry value kind follows from the .NET type of value. A null value
                    // makes SetValue throw ArgumentNullException, which the catch below turns into
                    // false.
                    rootKey.SetValue(name, value);
                    rootKey.Close();
                }
            }
            catch (System.Exception ex)
            {
                // Every exception is caught here, so callers only see false, and the cause appears
                // only in the log together with the value name and the full path.
                log.Warn(Properties.Resources.RegisterUpdateError + name +
                        Properties.Resources.RegisterUpdateError2 + mainPath + seriale, ex);

                return false;
            }

            return true;
        }
    }
}
