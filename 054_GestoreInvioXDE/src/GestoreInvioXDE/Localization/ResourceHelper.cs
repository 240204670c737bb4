/*
 * Gives static, shared access to the program's embedded string resources and the running
 * assembly's folder. The resource manager is built on first use, and the culture field is shared
 * state that Culture or SetCultureName should set before GetString is called. A null culture means
 * lookups use the current UI culture.
 */
using System;
using System.Resources;
using System.Globalization;
using System.Runtime.CompilerServices;
using GestoreInvioXDE.Protection;

namespace GestoreInvioXDE.Localization
{
    class ResourceHelper
    {
        static ResourceManager resourceManager;
        static CultureInfo culture;

        internal ResourceHelper()
        {
	
        }

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("GestoreInvioXDE.Resources.GestoreInvioResources", typeof(global::GestoreInvioXDE.Resources.GestoreInvioResources).Assembly);
                }
                return resourceManager;
            }
        }

        internal static CultureInfo Culture
        {
            get
            {
                return culture;
            }
            set
            {
                culture = value;
            }
        }

        /// <summary>
        /// A null or empty name keeps the previous culture. An unknown name makes the CultureInfo
        /// constructor throw.
        /// </summary>
        internal static void SetCultureName(string e)
        {
            if (!String.IsNullOrEmpty(e))
            {
                culture = new CultureInfo(e);
            }
        }

        internal static string GetString(string e)
        {
            string o = null;
            try
            {
                o = ResourceManager.GetString(e, culture);
            }
            catch (Exception)
            {
                // Whatever the lookup threw is replaced by a plain Exception carrying a table
                // message.
                throw new Exception(StringTable.Get(1555842411 + -1488176134 ^ 67672447));
            }

            // A missing key and an empty value both fail here, and the key is quoted in the
            // message.
            if (String.IsNullOrEmpty(o))
            {
                throw new Exception(StringTable.Get(1712344557 ^ 1712346349) + e + StringTable.Get(-1640854585 ^ -1595751480 ^ 1053839669));
            }

            return o;
        }

        internal static string GetApplicationPath()
        {
            // CodeBase is a URI, so its path is unescaped before taking the directory. A table
            // suffix is then appended.
            var uriBuilder = new System.UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            return System.IO.Path.GetDirectoryName(System.Uri.UnescapeDataString(uriBuilder.Path)) + StringTable.Get(2085344979 ^ 2085344337);
        }
    }
}
