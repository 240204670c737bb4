using System.Collections.Generic;

// Riferimenti per accesso a registro
using Microsoft.Win32;
using log4net;

namespace DAO_BASE
{
    /// <summary>
    /// Gestore delle proprietà su registro, con ricerca in RegoleSanitarie
    /// </summary>
    internal class RegistryPropertiesManager : Elvetia.Millewin.Contract.IPropertiesManager
    {
        private static ILog Logger = LogManager.GetLogger(typeof(RegistryPropertiesManager));

        private const string prefix = @"SOFTWARE\Elvetia-Dedalus\";

        /// <summary>Mono's registry is not safe across threads (a key read while another thread opens or closes it comes
        /// back empty): the settings are read and written here one at a time.</summary>
        private static readonly object RegistryLock = new object();

        /// <summary>
        /// Ausiliaria: ricerca valore in registro, in RegoleSanitarie se non trovato
        /// </summary>
        /// <param name="masterKey"></param>
        /// <param name="key"></param>
        /// <param name="region"></param>
        /// <param name="asl"></param>
        /// <returns></returns>
        private static object GetRegValue(RegistryKey masterKey, string key, string region, string asl)
        {
            // A value present in the registry always wins, even an empty one; only a missing name
            // falls back to RegoleSanitarie, which gets the full key path as its first extra
            // parameter.
            return masterKey.GetValue(key)
                     ?? RGRegole.get_opzione_rgregole_s(key, null, region, asl, masterKey.Name, string.Empty, string.Empty);
        }

        public Dictionary<string, object> getResource(string subKey, string region, string asl)
        {
            return getResource(subKey, region, asl, prefix);
        }

        /// <summary>
        /// Ottiene la lista di proprietà di un gruppo di parametri per una certa Regione-ASL.
        /// </summary>
        /// <param name="subKey">Gruppo parametri</param>
        /// <param name="region">Regione (su 2 caratteri)</param>
        /// <param name="asl">ASL (con padding a sinistra se di 2 caratteri)</param>
        /// <returns>Coppie nome ("smartcard.PinCachingMinutes") --> valore (int, string, bool, assistente...)</returns>
        public Dictionary<string, object> getResource(string subKey, string region, string asl, string prefix)
        {
            // A value name read from the registry appears once per key, so Add cannot meet a
            // duplicate here.
            Dictionary<string, object> keys = new Dictionary<string, object>();

            // Reads only under HKEY_LOCAL_MACHINE; a missing key yields null rather than an empty
            // dictionary, so callers must tell "no group" apart from "group with no values".
            lock (RegistryLock)
            using (var masterKey = Registry.LocalMachine.OpenSubKey(prefix + subKey))
            {
                if (masterKey != null)
                {
                    foreach (var key in masterKey.GetValueNames())
                    {
                        // Each value may trigger a native RegoleSanitarie call when the registry
                        // returns null, so one call here can open a session for this region and
                        // ASL.
                        keys.Add(key, GetRegValue(masterKey, key, region, asl));
                    }

                    return keys;
                }
                else
                {
                    Logger.Warn("MasterKey not found for subKey " + subKey);
                    return null;
                }
            }
        }

        /// <summary>
        /// Valore del parametro per la Regione/ASL.
        /// </summary>
        /// <param name="subKey">Gruppo parametri</param>
        /// <param name="key">Nome parametro</param>
        /// <param name="region">Regione (2 caratteri)</param>
        /// <param name="asl">ASL (con padding a sinistra se di 3 caratteri)</param>
        /// <returns>Valore trovato</returns>
        public object getResourceForASL(string subKey, string key, string region, string asl)
        {
            return getResourceForASL(subKey, key, region, asl, prefix);
        }

        /// <summary>
        /// Valore del parametro per la Regione/ASL.
        /// </summary>
        /// <param name="subKey">Gruppo parametri</param>
        /// <param name="key">Nome parametro</param>
        /// <param name="region">Regione (2 caratteri)</param>
        /// <param name="asl">ASL (con padding a sinistra se di 3 caratteri)</param>
        /// <returns>Valore trovato</returns>
        public object getResourceForASL(string subKey, string key, string region, string asl, string prefix)
        {
            // Region and ASL do not pick a different registry key; they only reach RegoleSanitarie
            // when the value is missing.
            lock (RegistryLock)
            using (var masterKey = Registry.LocalMachine.OpenSubKey(prefix + subKey))
            {
                if (masterKey != null)
                {
                    return GetRegValue(masterKey, key, region, asl);
                }
                else
                {
                    Logger.Warn("MasterKey not found for subKey " + subKey);
                    return null;
                }
            }
        }

        /// <summary>
        /// Valore del parametro per la Regione.
        /// </summary>
        /// <param name="subKey">Gruppo parametri</param>
        /// <param name="key">Nome parametro</param>
        /// <param name="region">Regione (2 caratteri)</param>
        /// <returns>Valore trovato</returns>
        public object getResourceForRegion(string subKey, string key, string region)
        {
            return getResourceForRegion(subKey, key, region, prefix);
        }

        /// <summary>
        /// Valore del parametro per la Regione.
        /// </summary>
        /// <param name="subKey">Gruppo parametri</param>
        /// <param name="key">Nome parametro</param>
        /// <param name="region">Regione (2 caratteri)</param>
        /// <returns>Valore trovato</returns>
        public object getResourceForRegion(string subKey, string key, string region, string prefix)
        {
            // A null ASL is passed on, so the fallback looks the option up for the region alone.
            return getResourceForASL(subKey, key, region, null, prefix);
        }

        /// <summary>
        /// Valore del parametro per tutta la Nazione.
        /// </summary>
        /// <param name="subKey">Gruppo parametri</param>
        /// <param name="key">Nome parametro</param>
        /// <returns>Valore trovato</returns>
        public object getResourceForNation(string subKey, string key, string prefix)
        {
            // Both region and ASL are null here, and RegoleSanitarie sessions are cached under the
            // pair (null, null).
            return getResourceForASL(subKey, key, null, null, prefix);
        }

        /// <summary>
        /// Valore del parametro per tutta la Nazione.
        /// </summary>
        /// <param name="subKey">Gruppo parametri</param>
        /// <param name="key">Nome parametro</param>
        /// <returns>Valore trovato</returns>
        public object getResourceForNation(string subKey, string key)
        {
            return getResourceForNation(subKey, key, prefix);
        }

        /// <summary>
        /// Memorizza valore per tutta la Nazione.
        /// </summary>
        /// <param name="subKey">Sottocartella (sotto la cartella di base)</param>
        /// <param name="key">Nome proprietà</param>
        /// <param name="value">Valore</param>
        /// <returns>True se memorizzato</returns>
        public bool setResourceForNation(string subKey, string key, object value, string prefix)
        {
            // Region and ASL are ignored on write: every level stores to the same value under
            // prefix plus subKey.
            return setResourceForASL(subKey, key, null, null, value, prefix);
        }

        /// <summary>
        /// Memorizza valore per tutta la Nazione. Usa la sottocartella di default.
        /// </summary>
        /// <param name="subKey">Sottocartella (sotto la cartella di base)</param>
        /// <param name="key">Nome proprietà</param>
        /// <param name="value">Valore</param>
        /// <returns>True se memorizzato</returns>
        public bool setResourceForNation(string subKey, string key, object value)
        {
            return setResourceForASL(subKey, key, null, null, value, prefix);
        }

        /// <summary>
        /// Memorizza valore per la Regione.
        /// </summary>
        /// <param name="subKey">Sottocartella (sotto la cartella di base)</param>
        /// <param name="key">Nome proprietà</param>
        /// <param name="region">Regione</param>
        /// <param name="value">Valore</param>
        /// <returns>True se memorizzato</returns>
        public bool setResourceForRegion(string subKey, string key, string region, object value, string prefix)
        {
            return setResourceForASL(subKey, key, region, null, value, prefix);
        }

        /// <summary>
        /// Memorizza valore per la Regione. Usa la sottocartella di default.
        /// </summary>
        /// <param name="subKey">Sottocartella (sotto la cartella di base)</param>
        /// <param name="key">Nome proprietà</param>
        /// <param name="region">Regione</param>
        /// <param name="value">Valore</param>
        /// <returns>True se memorizzato</returns>
        public bool setResourceForRegion(string subKey, string key, string region, object value)
        {
            return setResourceForASL(subKey, key, region, null, value, prefix);
        }

        /// <summary>
        /// Memorizza valore per la regione + ASL. Usa la sottocartella di default.
        /// </summary>
        /// <param name="subKey">Sottocartella (sotto la cartella di base)</param>
        /// <param name="key">Nome proprietà</param>
        /// <param name="region">Regione</param>
        /// <param name="asl">ASL</param>
        /// <param name="value">Valore</param>
        /// <returns>True se memorizzato</returns>
        public bool setResourceForASL(string subKey, string key, string region, string asl, object value)
        {
            return setResourceForASL(subKey, key, region, asl, value, prefix);
        }

        /// <summary>
        /// Memorizza valore per la regione + ASL.
        /// </summary>
        /// <param name="subKey">Sottocartella (sotto la cartella di base)</param>
        /// <param name="key">Nome proprietà</param>
        /// <param name="region">Regione</param>
        /// <param name="asl">ASL</param>
        /// <param name="value">Valore</param>
        /// <returns>True se memorizzato</returns>
        public bool setResourceForASL(string subKey, string key, string region, string asl, object value, string prefix)
        {
            try
            {
                // CreateSubKey opens the key or creates it, so a write never fails for a missing
                // group; writing HKEY_LOCAL_MACHINE can still fail for lack of rights, which ends
                // in the catch below.
                lock (RegistryLock)
                using (var masterKey = Registry.LocalMachine.CreateSubKey(prefix + subKey))
                {
                    masterKey.SetValue(key, value);
                    masterKey.Close();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including a null key or an unsupported value type, is logged and
                // reported as false instead of thrown.
                Logger.Warn("Propert " + key + " was not stored int folder " + prefix + subKey, ex);
                return false;
            }

            return true;
        }

        public bool delResourceForRegion(string subKey, string key, string region, object value)
        {
            // Always reports false and touches nothing in the registry.
            return false;
        }
    }
}
