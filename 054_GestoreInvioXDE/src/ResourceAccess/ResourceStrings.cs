/*
 * Reads localized strings from the assembly's embedded resources through one shared
 * ResourceManager, using a culture the caller may set. A null culture lets ResourceManager use the
 * current UI culture.
 */
namespace ResourceAccess {
    using System;
    
    
    internal class ResourceStrings {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        internal ResourceStrings() {
        }
        
        /// <summary>
        /// Created on the first call and reused after that.
        /// </summary>
        internal static System.Resources.ResourceManager GetResourceManager() {
            if (object.ReferenceEquals(resourceMan, null)) {
                resourceMan = new global::System.Resources.ResourceManager("GestoreInvioXDE.Resources.GestoreInvioResources", typeof(global::GestoreInvioXDE.Resources.GestoreInvioResources).Assembly);
            }
            return resourceMan;
        }
        
        internal static System.Globalization.CultureInfo GetCulture() {
            return resourceCulture;
        }
        
        internal static void SetCulture(global::System.Globalization.CultureInfo value) {
            resourceCulture = value;
        }
        
        /// <summary>
        /// A null or empty name leaves the culture unchanged; an unknown name makes the CultureInfo
        /// constructor throw.
        /// </summary>
        internal static void SetCultureName(string newCulture) {
            if ((string.IsNullOrEmpty(newCulture) == true)) {
                return;
            }
            resourceCulture = new global::System.Globalization.CultureInfo(newCulture);
        }
        
        /// <summary>
        /// Any lookup failure is replaced by an exception with a fixed message, and the original is
        /// dropped. A missing or empty value also throws, with the key in the message, so callers
        /// never get null.
        /// </summary>
        internal static string GetString2(string key) {
            string val = null;
            try {
                val = GetResourceManager().GetString(key, resourceCulture);
            }
            catch (Exception)
            {
                throw new Exception(StringLookup.Entries.Get(6170));
            }
            if ((string.IsNullOrEmpty(val) == true)) {
                throw new Exception(StringLookup.Entries.Get(6400) + key + StringLookup.Entries.Get(6458));
            }
            return val;
        }
        
        internal static string GetExecutingDirectory() {
            // CodeBase is a URI, so its path is unescaped before the directory is taken, and then
            // a fixed suffix is appended.
            global::System.UriBuilder uri = new global::System.UriBuilder(typeof(ResourceStrings).Assembly.CodeBase);
            return (System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)) + StringLookup.Entries.Get(642));
        }
    }
}
