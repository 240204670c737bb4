/*
 * Looks up localized strings through a static ResourceManager that is created once, using a
 * culture shared by every caller, and gives the folder of the running assembly. While the culture
 * is null, lookups follow the thread's current UI culture.
 */
using System;
using System.Globalization;
using System.Resources;

namespace ReceptionMessages
{
    internal class MessageResources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal MessageResources()
        {
            
        }

        internal static ResourceManager GetResourceManager()
        {
            if (resourceMan == null)
            {
                // A wrong base name shows up only on the first lookup, which GetString2 turns into
                // its generic exception.
                resourceMan = new ResourceManager("GestoreRicezioneXDE.Resources.GestoreRicezioneResources", typeof(MessageResources).Assembly);
            }
            return resourceMan;
        }

        internal static CultureInfo GetCulture()
        {
            return resourceCulture;
        }

        internal static void SetCulture(CultureInfo culture)
        {
            resourceCulture = culture;
        }

        /// <summary>
        /// Imposta la cultura della risorsa per ogni risorsa
        /// </summary>
        internal static void SetCultureName(string culture)
        {
            // A null or empty name keeps the current culture; an unknown name makes CultureInfo
            // throw.
            if (!string.IsNullOrEmpty(culture))
            {
                resourceCulture = new CultureInfo(culture);
            }
        }

        /// <summary>
        /// Recupera il valore di una risorsa
        /// </summary>
        /// <param name="resource">Nome della risorsa della quale recuperare il valore</param>
        internal static string GetString2(string resource)
        {
            string result = null;
            try
            {
                result = GetResourceManager().GetString(resource, resourceCulture);
            }
            catch (Exception)
            {
                throw new Exception($@"Risorsa non trovata per il componente di visualizzazione delle ricette mediche");
            }
            // A missing key returns null, and an empty value is treated the same way.
            if (string.IsNullOrEmpty(result))
                throw new Exception(@"Valore della risorsa non corretta: " + resource + @" per il componente di visualizzazione delle ricette mediche");
            return result;
        }

        internal static string GetApplicationDirectory()
        {
            // CodeBase is a file URI whose path is percent-encoded; unescaping restores characters
            // such as spaces before the folder is taken.
            UriBuilder uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            return System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)) + "\\";
        }
    }
}
