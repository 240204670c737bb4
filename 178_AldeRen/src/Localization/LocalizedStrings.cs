/*
 * Reads localized strings from the embedded resource set "AldeRen.Resources.AldeRen" through a
 * ResourceManager created once and a culture held in static state. SetCulture or SetCultureName
 * choose that culture, and GetString2 then looks keys up in it, turning lookup failures and empty
 * results into exceptions. GetAppDirectory separately builds the running assembly's folder path
 * plus a table-supplied suffix.
 */
namespace Localization
{
    using System;
    using System.Runtime.CompilerServices;
    using System.IO;
    using System.Reflection;


    /// <summary>
    /// Classe di utilità generica
    /// </summary>
    internal class LocalizedStrings
    {

        /// <summary>
        /// Built on the first GetResourceManager call and reused by every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// Stays null until a setter assigns it, and a null culture makes ResourceManager.GetString
        /// use the thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo culture;

        internal LocalizedStrings()
        {
        }

        /// <summary>Restituisce la Resource Manager System istanza messo in cache utilizzata da questa classe.</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager GetResourceManager()
        {
            if (object.ReferenceEquals(LocalizedStrings.resourceManager, null))
            {
                LocalizedStrings.resourceManager = new global::System.Resources.ResourceManager("AldeRen.Resources.AldeRen", typeof(global::AldeRen.Resources.AldeRen).Assembly);
            }
            return LocalizedStrings.resourceManager;
        }

        /// <summary>
        /// Le impostazioni internazionali correnti per tutte le ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo GetCulture()
        {
            return LocalizedStrings.culture;
        }

        internal static void SetCulture(global::System.Globalization.CultureInfo value)
        {
            culture = value;
        }

        internal static void SetCultureName(string culture2Set)
        {
            // A null or empty name keeps the previous culture, while an unknown name makes the
            // CultureInfo constructor throw.
            if (string.IsNullOrEmpty(culture2Set) == false)
            {
                LocalizedStrings.culture = new System.Globalization.CultureInfo(
                culture2Set);
            }
        }

        internal static string GetString2(string strRsKey)
        {
            string strResource = null;

            try
            {
                strResource = LocalizedStrings.GetResourceManager().GetString(strRsKey, LocalizedStrings.culture);
            }
            catch (Exception)
            {
                // Any lookup failure, such as a missing resource set, is replaced by a generic
                // exception, and the original exception is discarded.
                throw new System.Exception(StringLookup.StringTable.ltFjL1STQP(0));
            }


            // GetString returns null for an absent key, so absent and empty values both throw,
            // with the key placed inside the message.
            if (string.IsNullOrEmpty(strResource))
            {
                throw new System.Exception(StringLookup.StringTable.ltFjL1STQP(188) + strRsKey + StringLookup.StringTable.ltFjL1STQP(240));
            }


            return strResource;
        }

        internal static string GetAppDirectory()
        {
            // CodeBase is a file URI, so its escaped path is unescaped, turning %20 into a space,
            // before GetDirectoryName drops the file name.
            UriBuilder uri = new System.UriBuilder(Assembly.GetExecutingAssembly().CodeBase);

            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)) + StringLookup.StringTable.ltFjL1STQP(334);
        }

    }
}
