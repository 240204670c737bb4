/*
 * Reads the receiving service's connection settings from HKEY_LOCAL_MACHINE and exposes them
 * through one lazily created, shared Registro instance. The first access to Instance builds the
 * object and calls leggiConfigurazione. That method stores the raw registry strings, parses the
 * download limit, builds the list, reject and confirm URLs from host, port and script, and maps
 * the client DebugLevel number onto Settings.Instance.debuglevel. get_millewinDir reads and caches
 * the install directory on its first call, while callers set the username and password properties
 * themselves.
 */
using System;
using Microsoft.Win32;
using Utility;
using System.Windows.Forms;
using System.IO;

namespace GestoreRicezioneXDE
{
    internal class Registro
    {       
        #region Attributi
        /// <summary>
        /// TryParse fills this from mstrTemp and leaves it 0 when the registry value is missing or
        /// not an integer, so "abc" gives 0.
        /// </summary>
        private int numeroLimiteScaricoReferti;
        #endregion

        #region chiavi registry
        private const string szKeyParam = @"Param";
        private const string szKeyIRHost = "InvioRicezione_Host";
        private const string szKeyIRPort = "InvioRicezione_Port";
        private const string szKeyIRScript = "InvioRicezione_Script";
        private const string szKeyIRTimeout = "InvioRicezione_Timeout";
        private const string szKeyCRTimeout = "ConfermaRicezione_Timeout";
        private const string szKeyNumberLimit = "NumeroLimiteScaricoReferti";
        private const string szKeyDownload_TransferTimeoutMin = "Download_TransferTimeoutMin";

        private const string szKeyDownload_Autenticazione_Millecloud = "Autenticazione_Millecloud";
        private const string szKeyConfermaRicezioneAuto = "ConfermaRicezioneAutomatica";
        #endregion

        #region Proprietà
        public string URLListaDocumenti
        {
            get;
            private set;
        }
        public string URLRifiutaDocumenti
        {
            get;
            private set;
        }
        public string URLConfermaDocumenti
        {
            get;
            private set;
        }

        #endregion

        // pattern singletone
        private static volatile Registro istanza;
        /// <summary>
        /// Lock object shared by all callers; volatile on istanza makes a thread that skips the
        /// lock read the current reference.
        /// </summary>
        private static object syncRoot = new Object();                
        public static Registro Instance
        {
            get
            {
                // Double-checked locking: the outer test avoids taking the lock once the instance
                // exists, and the inner test stops two threads that both passed the first check
                // from each creating an instance.
                if (istanza == null)
                {
                    lock (syncRoot)
                    {
                        if (istanza == null)
                        {
                            istanza = new Registro();
                            // Settings are read once, at creation; later registry changes are
                            // picked up only if leggiConfigurazione, which is public, is called
                            // again.
                            istanza.leggiConfigurazione();
                        }
                    }
                }
                return istanza;
            }
        }

        /// <summary>
        /// legge le impostazioni da registro
        /// </summary>
        public void leggiConfigurazione()
        {
            RegistryKey hHive = Registry.LocalMachine;

            String szKey = "SOFTWARE\\Elvetia-Teltaza\\Gestore_Invio_Ricezione\\" + szKeyParam;
            RegistryKey nRegKey = hHive.OpenSubKey(szKey, false);

            mstrHost = (string)nRegKey.GetValue(szKeyIRHost);
            mstrScript = (string)nRegKey.GetValue(szKeyIRScript);
            mstrPort = (string)nRegKey.GetValue(szKeyIRPort);
            mstrTimeout = (string)nRegKey.GetValue(szKeyIRTimeout);
            mstrconfermaricezioneTimeout = (string)nRegKey.GetValue(szKeyCRTimeout);
            mstrTemp = (string)nRegKey.GetValue(szKeyNumberLimit);
            mstrDownload_TransferTimeoutMin = (string)nRegKey.GetValue(szKeyDownload_TransferTimeoutMin);
            mstrAutenticazione_Millecloud = (string)nRegKey.GetValue(szKeyDownload_Autenticazione_Millecloud);

            // Only this value has a default: when ConfermaRicezioneAutomatica is absent, "S" is
            // stored, while the other GetValue calls return null for missing names.
            mstrConfermaRicezioneAuto = (string)nRegKey.GetValue(szKeyConfermaRicezioneAuto, "S");

            
            int.TryParse(this.mstrTemp, out numeroLimiteScaricoReferti);

            /// stringa di connesione al sercvizio
            String connString = mstrPort.Equals("443") ? "https://" : "http://";
            // The scheme is https only when the port string is exactly "443"; any other port, such
            // as "80" or "8443", gives http. Each URL is scheme, host, colon, port, slash, script
            // and a query with azione, and the list URL ends in destinatario= with no value.
            URLListaDocumenti = connString + mstrHost + ":" + mstrPort + "/" + mstrScript + "?azione=lista_documenti&destinatario=";
            URLRifiutaDocumenti = connString + mstrHost + ":" + mstrPort + "/" + mstrScript + "?azione=rifiuta";
            URLConfermaDocumenti = connString + mstrHost + ":" + mstrPort + "/" + mstrScript + "?azione=conferma";

            /// legge la modalità di gestione del DebugLevel dal registro
            szKey = "SOFTWARE\\Talsanor\\Millenet\\Client";
            // A second key is read here: the client DebugLevel, which sets the shared Settings.
            nRegKey = hHive.OpenSubKey(szKey, false);
            String debuglvl = (string)nRegKey.GetValue("DebugLevel");        

            // A missing or empty value is treated as 0, which maps to info below; a non-numeric
            // value makes int.Parse throw.
            if (String.IsNullOrEmpty(debuglvl))
                debuglvl = "0";

            Settings.DebugLevel debugLvlEnum = Settings.DebugLevel.off;
            int debugLvlInt = int.Parse(debuglvl);
            // Thresholds are checked from the highest down: 650 or 500 gives all, 450 gives debug,
            // 0 to 399 gives info, and only negative numbers give off.
            if (debugLvlInt >= 500)
                debugLvlEnum = Settings.DebugLevel.all;
            else if (debugLvlInt >= 400)
                debugLvlEnum = Settings.DebugLevel.debug;
            else if (debugLvlInt >= 0)
                debugLvlEnum = Settings.DebugLevel.info;
            else debugLvlEnum = Settings.DebugLevel.off;
            Settings.Instance.debuglevel = debugLvlEnum;
        }


        #region Proprieta'
        public string mstrHost
        {
            get;
            private set;
        }
        public string mstrScript
        {
            get;
            private set;
        }
        public string mstrPort
        {
            get;
            private set;
        }
        public string mstrTimeout
        {
            get;
            private set;
        }
        public string mstrconfermaricezioneTimeout
        {
            get;
            private set;
        }
        
        public string mstrTemp
        {
            get;
            private set;
        }

        // Controllo per il timeout di scarico immagini
        public string mstrDownload_TransferTimeoutMin
        {
            get;
            private set;
        }

        // Autenticazione necessaria per la Cloud
        public string mstrAutenticazione_Millecloud
        {
            get;
            private set;
        }

        public string mstrConfermaRicezioneAuto
        {
            get;
            private set;
        }

        /// <summary>
        /// indica se l'utenza possiede l'autenticazione o meno
        /// </summary>
        /// <returns></returns>
        public bool get_auth()
        {
            // false is passed to StrToYesNo as the fallback; which strings count as yes is decided
            // there.
            return GenericUtils.StrToYesNo(mstrAutenticazione_Millecloud, false);
        }

        private String millewindir;

        /// <summary>
        /// directory di millewin
        /// </summary>
        /// <returns></returns>
        public String get_millewinDir()
        {
            /// ottiene la directory di millewin da registro
            if (String.IsNullOrEmpty(millewindir))
            {
                // The lookup runs only while the cached field is null or empty, so after a
                // non-empty path is found the registry is not read again for this instance.
                RegistryKey hHive = Registry.LocalMachine;

                String szKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\MILLEWIN.EXE";
                RegistryKey nRegKey = hHive.OpenSubKey(szKey, false);

                Object value = nRegKey.GetValue("Path");

                millewindir = (String)value;
                // Path may list several directories separated by ';'; only the first is kept, so
                // "D:\X;D:\Y" becomes "D:\X".
                int pos = millewindir.IndexOf(";");
                if (pos >= 0)
                    millewindir = millewindir.Substring(0, pos);
            }
            
            return millewindir;
        }

        /// <summary>
        /// Username Millecloud
        /// </summary>
        public string mstrUsername_Millecloud
        {
            // Not read from the registry; callers set this, and the value stays on the shared
            // instance.
            get;
            set;
        }

        /// <summary>
        /// Password Millecloud
        /// </summary>
        public string mstrPassword_Millecloud
        {
            get;
            set;
        }

        #endregion        
    }
}
