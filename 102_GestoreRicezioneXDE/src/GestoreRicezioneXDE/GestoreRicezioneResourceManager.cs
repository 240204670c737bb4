using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Globalization;
using GestoreRicezioneXDE.Resources;

namespace GestoreRicezioneXDE
{
    /// <summary>
    /// Gestore delle Risorse
    /// </summary>
    internal class GestoreRicezioneResourceManager
    {
        #region Attributi
        /// <summary>
        /// Created on first read of ResourceManager and reused after; the check is not locked, so
        /// two threads at once could each build one.
        /// </summary>
        private static ResourceManager resMgr = null;
        private const string resourcesFileName = "GestoreRicezioneXDE.Resources.GestoreRicezioneResources";

        private static CultureInfo resCulture = null;
        
        #endregion

        #region Costruttori
        /// <summary>
        /// costruttore
        /// </summary>
        internal GestoreRicezioneResourceManager() { }
        #endregion

        #region Proprietà

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resMgr == null)
                {
                    // The base name must match the embedded resources' namespace and file name, or
                    // every lookup throws.
                    resMgr = new ResourceManager(resourcesFileName, typeof(GestoreRicezioneResources).Assembly);
                }
                return resMgr;
            }
        }

        /// <summary>
        /// CultureInfo is the name of the culture. To get the information, right-click Properties, 
        /// and then click the Regional Options tab. Windows 2000 Only: If you change the text in the list 
        /// under Language used in menus and dialogs on the General tab in Regional Options, then the name 
        /// of the culture becomes Custom. (This will happen even if you have French (France) as the 
        /// language used in menus and dialogs.) To avoid this, instead of changing the text in the list, 
        /// install the French (France) version of Windows. For example, the name of the French culture is fr.
        /// </summary>
        internal static CultureInfo Culture
        {
            get
            {
                return resCulture;
            }
            set
            {
                resCulture = value;
            }
        }
        #endregion

        #region Metodi
        /// <summary>
        /// A null or empty name keeps the current culture; a name unknown to .NET throws
        /// CultureNotFoundException.
        /// </summary>
        internal static void SetLanguage(String Language)
        {
            if (!String.IsNullOrEmpty(Language))
                resCulture = new CultureInfo(Language);
        }

        /// <summary>
        /// Estrae un parametro come stringa avendo in input la chiave associata al parametro 
        /// stesso all'interno del file di risorse.
        /// </summary>
        /// <param name="key">Chiave associata al parametro all'interno del file di risorse</param>
        /// <returns>La string rappresentante il parametro</returns>
        internal static String Get(String key)
        {
            String res = null;
            try
            {
                // With resCulture null the lookup uses the current UI culture.
                res = ResourceManager.GetString(key, resCulture);
            }
            catch (Exception)
            {
                // Any lookup failure, not only a missing file, is reported as a missing .resources
                // file, and the original exception is dropped.
                throw new Exception("GestoreRicezione - File " + resourcesFileName + ".resources non trovato! Impossibile procedere!");
            }
            // A key that is absent or maps to an empty string is fatal: callers never receive null
            // or "".
            if (String.IsNullOrEmpty(res))
                throw new Exception("GestoreRicezione - La risorsa '" + key + "' non è stata trovata. Impossibile procedere!");
            return res;
        }

        /// <summary>
        /// Returns the folder of the running assembly with a trailing backslash, so callers can
        /// append a file name directly.
        /// </summary>
        internal static string GetExecutingAbsolutePath()
        {
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            // CodeBase is a file URI; unescaping turns sequences such as %20 back into spaces
            // before taking the folder.
            string path = Uri.UnescapeDataString(uri.Path);
            return Path.GetDirectoryName(path)+ @"\";
        }
        #endregion
    }
}
