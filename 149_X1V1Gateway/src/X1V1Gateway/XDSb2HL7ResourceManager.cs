/*
 * Looks up localized strings from the embedded XDSb2HL7 resources and reports the executing
 * assembly's folder. The resource manager is built on first use and shared by all callers. The
 * culture is a static setting, set through SetLanguage or Culture, and Get uses it for each
 * lookup. Call SetLanguage before Get, or lookups fall back to the thread's current UI culture.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.IO;
using System.Data;
using System.Data.SqlClient;

namespace X1V1Gateway
{
    /// <summary>
    /// Accesso alle risorse localizzate XDSb2HL7
    /// </summary>
    internal class XDSb2HL7ResourceManager
    {

        /// <summary>
        /// Stays null until the ResourceManager property is first read.
        /// </summary>
        private static ResourceManager resMgr;
        private static CultureInfo resCulture;
        private const String resourcesFileName = "X1V1Gateway.Resources.XDSb2HL7";

        #region internal properties

        internal XDSb2HL7ResourceManager() { }

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resMgr == null)
                {
                    resMgr = new System.Resources.ResourceManager(resourcesFileName, typeof(Resources.XDSb2HL7).Assembly);
                }
                return resMgr;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resCulture; }
            set { resCulture = value; }
        }
        #endregion

        /// <summary>	  
        /// Metodo per settare il linguaggio a cui fare riferimento per gestire i messaggi
        /// </summary>
        internal static void SetLanguage(String Language)
        {
            // A null or empty language keeps the current culture, and an unknown culture name
            // makes the CultureInfo constructor throw.
            if (!String.IsNullOrEmpty(Language))
            {
                resCulture = new CultureInfo(Language);
            }
        }

        /// <summary>	  
        /// Consente di reperire la risorsa associata alla chiave specificata;
        /// il metodo genera un'eccezione se la risorsa non viene recuperata
        /// </summary>
        internal static String Get(String key)
        {
            String strValue = null;
            try
            {
                strValue = ResourceManager.GetString(key, resCulture);
            }
            catch (Exception ex)
            {
                // Every lookup failure is reported as a missing resources file, and only the inner
                // message is kept.
                throw new Exception("XDSb2HL7Manager - File " + resourcesFileName + ".resources non trovato! Impossibile procedere!\r\n\r\nException:\r\n" + ex.Message);
            }


            // A missing key returns null, so a missing value and an empty one both throw here.
            if (String.IsNullOrEmpty(strValue))
            {
                throw new Exception("XDSb2HL7Manager - La risorsa '" + key + "' non è stata trovata. Impossibile procedere!");
            }

            return strValue;
        }

        internal static String GetExecutingAbsolutePath()
        {
            System.UriBuilder uri = new System.UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            // CodeBase is a URI, so escapes such as %20 are decoded before the folder is taken,
            // and a backslash is added so file names can be appended directly.
            return System.IO.Path.GetDirectoryName(System.Uri.UnescapeDataString(uri.Path)) + @"\";
        }
    }
}
