using System;
using System.Resources;
using System.Reflection;
using System.Globalization;

using AldeRen.Resources;

namespace AldeRen
{
    /// <summary>
    /// Wraps a ResourceManager over the embedded AldeRen resources; every response template used
    /// by the query classes is read through Get.
    /// </summary>
    internal class AldeRenResourceManager
    {
        private static ResourceManager resMgr;
        private static CultureInfo resCulture;


        private const string resourcesFileName = "AldeRen.Resources.AldeRen";

        internal AldeRenResourceManager() { }

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Lazy creation without a lock; two threads may each build a manager, and the last
                // assignment wins.
                if (resMgr == null)
                {
                    resMgr = new ResourceManager(resourcesFileName, typeof(AldeRen.Resources.AldeRen).Assembly);
                }
                return resMgr;
            }
        }

        /// <summary>
        /// Gets or sets the culture used to look up the resources.
        /// </summary>
        internal static CultureInfo Culture
        {
            get { return resCulture; }
            set { resCulture = value; }
        }

        /// <summary>
        /// Sets the resource culture from a language code
        /// </summary>
        internal static void SetLanguage(string Language)
        {
            if (!String.IsNullOrEmpty(Language))
            {
                // An invalid language code throws CultureNotFoundException here; a null or empty
                // code leaves the culture unchanged.
                resCulture = new CultureInfo(Language);
            }
        }

        internal static string Get(string key)
        {
            string result = null;
            try
            {
                // A null culture makes ResourceManager use the current UI culture.
                result = ResourceManager.GetString(key, resCulture);
            }
            catch (Exception)
            {
                throw new Exception("AldeRen - File AldeRen.Resources.AldeRen.resources non trovato! Impossibile procedere!");
            }
            // A missing or empty template is fatal, so callers never fill a null template.
            if (string.IsNullOrEmpty(result))
            {
                throw new Exception("AldeRen - La risorsa '" + key + "' non è stata trovata. Impossibile procedere!");
            }
            return result;
        }

        internal static string GetExecutingAbsolutePath()
        {
            // CodeBase is a file URI; unescaping turns "%20" back into spaces before taking the
            // directory.
            UriBuilder CurrentPath = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            return System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(CurrentPath.Path)) + "\\";
        }
    }
}
