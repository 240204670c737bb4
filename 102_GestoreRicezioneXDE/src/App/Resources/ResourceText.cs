/*
 * Supplies localized GUI strings from an embedded resource set, plus a folder path beside the
 * running assembly. The ResourceManager is built on first request and cached in a static field.
 * The culture stored by SetCulture or SetResourceCulture is shared by every later GetString2
 * lookup, so it should be set before strings are fetched.
 */
namespace App.Resources {
    using System;
    using System.IO;
    using System.Reflection;
    
    
    /// <summary>
    ///   Classe di risorse per la ricerca delle stringhe localizzate e così via.
    /// </summary>
    internal class ResourceText {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null means lookups fall back to the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ResourceText() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        internal static global::System.Resources.ResourceManager GetResourceManager() {
            if (object.ReferenceEquals(resourceMan, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GestoreRicezioneXDE.Resources.GestoreRicezioneResources", typeof(GestoreRicezioneXDE.Resources.GestoreRicezioneResources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
        
        /// <summary>
        ///   Restituisce la cultura usata per tutte le ricerche di risorse eseguite
        ///   utilizzando questa classe di risorse.
        /// </summary>
        internal static global::System.Globalization.CultureInfo GetResourceCulture() {
            return resourceCulture;
        }
        
        internal static void SetResourceCulture(global::System.Globalization.CultureInfo culture) {
            resourceCulture = culture;
        }
        
        /// <summary>
        /// A null or empty code leaves the current culture unchanged; an unknown code makes
        /// CultureInfo throw.
        /// </summary>
        internal static void SetCulture(string iso2Language) {
            if (!string.IsNullOrEmpty(iso2Language))
                resourceCulture = new System.Globalization.CultureInfo(iso2Language);
        }

        internal static string GetString2(string name) {
            string cultureString = null;
            try {
                // Any failure here is replaced by a generic exception, and the original detail is
                // dropped.
                cultureString = GetResourceManager().GetString(name, resourceCulture);
            } catch (Exception) {
                throw new Exception("Exception caught while getting GUI message [#275].");
            }
            // Both a missing key (null) and an empty value are rejected, so callers never receive
            // empty text.
            if (string.IsNullOrEmpty(cultureString))
                throw new Exception("Missing or incomplete GUI message " + name + " [#276].");

            return cultureString;
        }

        internal static string GetAssemblyDirectory() {
            string composed = "";
            var codeBase = Assembly.GetExecutingAssembly().CodeBase;
            var uriBuilder = new UriBuilder(codeBase);
            // UriBuilder turns the file URI into a path; unescaping restores characters such as
            // %20 to a space.
            string path = Uri.UnescapeDataString(uriBuilder.Path);
            // For example, C:\App\bin\App.dll yields C:\App\bin\GestoreRicezione\, with a trailing
            // backslash.
            composed = Path.GetDirectoryName(path) + @"\GestoreRicezione\";
            return composed;
        }
    }
}
