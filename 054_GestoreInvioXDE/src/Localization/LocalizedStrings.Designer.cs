namespace Localization {
    using System;
    
    
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    internal class LocalizedStrings {
        private static global::System.Resources.ResourceManager resourceManager;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal LocalizedStrings() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        internal static global::System.Resources.ResourceManager GetResourceManager() {
            if ((resourceManager == null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GestoreInvioXDE.Resources.GestoreInvioResources", typeof(GestoreInvioXDE.Resources.GestoreInvioResources).Assembly);
                resourceManager = temp;
            }
            return resourceManager;
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        internal static global::System.Globalization.CultureInfo GetCulture() {
            return resourceCulture;
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        internal static void SetCulture(global::System.Globalization.CultureInfo culture) {
            resourceCulture = culture;
        }
        
        internal static void SetCultureByName(string cultureName) {
            if ((string.IsNullOrEmpty(cultureName) == false)) {
                resourceCulture = new System.Globalization.CultureInfo(cultureName);
            }
        }
        
        internal static string LookupString(string key) {
            string result = null;
            try {
                result = GetResourceManager().GetString(key, resourceCulture);
            }
            catch (System.Exception) {
                throw new System.Exception(ResourceStrings.StringDecoder.bxCRjEZT1T(367293492 ^ -1616517173 ^ -1975415835));
            }
            if (string.IsNullOrEmpty(result)) {
                throw new System.Exception(ResourceStrings.StringDecoder.bxCRjEZT1T(-1219841084 ^ -1219843388) + key + ResourceStrings.StringDecoder.bxCRjEZT1T(unchecked(-(-1743879970)) ^ 1743873560));
            }
            return result;
        }
        
        /// <summary>
        ///   Restituisce un percorso relativo alla cartella dell'assembly in esecuzione.
        /// </summary>
        internal static string GetAssemblyRelativePath() {
            string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
            System.UriBuilder uri = new System.UriBuilder(codeBase);
            string path = System.Uri.UnescapeDataString(uri.Path);
            return System.IO.Path.GetDirectoryName(path) + ResourceStrings.StringDecoder.bxCRjEZT1T(-106528888 ^ 598707625 ^ -636882781);
        }
    }
}
