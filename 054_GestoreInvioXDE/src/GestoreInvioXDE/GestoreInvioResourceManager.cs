/*
 * Looks up localized strings in the GestoreInvioResources resource set embedded in the assembly,
 * using a culture set through SetLanguage or Culture. Any lookup failure, or a key with no text,
 * is turned into an exception. It also gives the folder of the running assembly.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using GestoreInvioXDE.Resources;


namespace GestoreInvioXDE
{
    internal class GestoreInvioResourceManager
    {

        /// <summary>
        /// Created lazily by the ResourceManager property; all lookups go through that property
        /// rather than this field.
        /// </summary>
        private static ResourceManager resMgr;	// declare resource manager
        /// <summary>
        /// Stays null until SetLanguage or Culture assigns it; with a null culture, GetString uses
        /// the current UI culture.
        /// </summary>
        private static CultureInfo resCulture;	// specify culture info

        private const string resourcesFileName = "GestoreInvioXDE.Resources.GestoreInvioResources";

        internal GestoreInvioResourceManager() { }

        ///<summary>Proprietà che ritorna il ResourceManager standard</summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resMgr == null)
                {
                    resMgr = new ResourceManager(GestoreInvioResourceManager.resourcesFileName, typeof(GestoreInvioResources).Assembly);
                }
                return resMgr;
            }
        }
        internal static CultureInfo Culture
        {
            get { return resCulture; }
            set { resCulture = value; }
        }
        ///<summary>Setta la lingua di default per l'applicazione</summary>
        internal static void SetLanguage(string Language)
        {
            // A null or empty name keeps the previous culture; an unknown culture name throws from
            // the CultureInfo constructor.
            if (!String.IsNullOrEmpty(Language))
                resCulture = new CultureInfo(Language);
        }

        ///<summary>Metodo che ritorna la stringa associata alla chiave</summary>
        internal static string Get(string key)
        {
            string res = null;
            // Get never returns null or empty: any failure in the lookup is reported as a missing
            // resource file, and a missing or empty value as a missing key.
            try
            {
                res = ResourceManager.GetString(key, resCulture);
            }
            catch (Exception)
            {
                throw new Exception("GestoreInvio - File " + GestoreInvioResourceManager.resourcesFileName + ".resources non trovato! Impossibile procedere!");
            }
            if (String.IsNullOrEmpty(res))
            {
                throw new Exception("GestoreInvio - La risorsa '" + key + "' non è stata trovata. Impossibile procedere!");
            }
            return res;
        }

        internal static string GetExecutingAbsolutePath()
        {
            // CodeBase is a file URI, so the path is unescaped (for example %20 becomes a space);
            // the trailing backslash lets callers append a file name directly.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)) + @"\";
        }

    }
}
