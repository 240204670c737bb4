namespace yVteOgeHXTUmCaJEnw {
    using System;
    
    internal class ResourceStrings {
        private static global::System.Resources.ResourceManager resourceManager;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ResourceStrings() {
            Bootstrap.Bootstrapper.Initialize();
        }

        internal static global::System.Resources.ResourceManager GetResourceManager() {
            if ((resourceManager == null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AldeRen.Resources.AldeRen", typeof(AldeRen.Resources.AldeRen).Assembly);
                resourceManager = temp;
            }

            return resourceManager;
        }

        internal static global::System.Globalization.CultureInfo GetCulture() {
            return resourceCulture;
        }

        internal static void SetCulture(global::System.Globalization.CultureInfo culture) {
            resourceCulture = culture; 
        }
        
        internal static void SetCultureName(string cultureName) {
            if (!String.IsNullOrEmpty(cultureName)) {
                resourceCulture = new System.Globalization.CultureInfo(cultureName); 
            }
        }
        
        internal static string GetString2(string key) {
            string t = null;
            try {
                t = GetResourceManager().GetString(key, resourceCulture);
            } catch (Exception) {
                throw new Exception(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-944602312 ^ -944602312));
            }
            if (string.IsNullOrEmpty(t)) {
                throw new Exception(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-1183254789 ^ -1183254969) + key + hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(583362172 >> 5 ^ 18230211));
            }
            return t;
        }
        
        internal static string GetAppDirectory() {
            System.UriBuilder uri = new System.UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            return (System.IO.Path.GetDirectoryName(System.Uri.UnescapeDataString(uri.Path)) + hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-(-518579576)) ^ 518579254));
        }
    }
}
