/*
 * Resolves localized strings from the embedded SOAP envelope resources by key. A static
 * ResourceManager is created on first access, and every lookup uses the culture chosen through
 * SetLanguage or Culture. Because that culture is static state, a language change affects all
 * later lookups. Get turns lookup failures and missing or empty values into BrisaRexException. The
 * assembly's directory path, ending in "/", is also available from GetExecutingAbsolutePath.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using Eu.Teltaza.BrisaRex.EnvelopeResources;

namespace Eu.Teltaza.BrisaRex
{
    class DalbenoSoapResourceManager
    {

        internal static string GetExecutingAbsolutePath()
        {
            UriBuilder uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            // CodeBase is a URI, so escapes such as %20 are decoded before the directory is taken.
            // A "/" is appended whatever the platform separator is.
            return System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)) + "/";
        }

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DalbenoSoapResourceManager()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager SoapResourceManager
        {
            get
            {
                // Created on first access and reused by every later lookup.
                if ((resourceMan == null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Eu.Teltaza.BrisaRex.EnvelopeResources.DalbenoSoapEnvelopeResources", typeof(DalbenoSoapEnvelopeResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                // Until a culture is set this is null, and GetString then uses the thread's
                // current UI culture.
                return DalbenoSoapResourceManager.resourceCulture;
            }
            set
            {
                DalbenoSoapResourceManager.resourceCulture = value;
            }
        }

        /// <summary>
        /// Setta del resource manager la lingua corrente
        /// </summary>
        /// <param name="Language">Es. en, it</param>
        internal static void SetLanguage(string Language)
        {
            // A null or empty name keeps the current culture; an unknown name makes the
            // CultureInfo constructor throw.
            if (!string.IsNullOrEmpty(Language))
                DalbenoSoapResourceManager.resourceCulture = new System.Globalization.CultureInfo(Language);
        }

        internal static string Get(string key)
        {
            string result = null;
            try
            {
                result = DalbenoSoapResourceManager.SoapResourceManager.GetString(key, DalbenoSoapResourceManager.resourceCulture);
            }
            catch (Exception)
            {

                // Any exception from GetString is replaced with this message, and the original
                // exception is not attached.
                throw new BrisaRexException(    /*Chiave non trovata nel file delle risorse*/ "Resource key not found in resource file");
            }
            // Both a missing key, which gives null, and an empty value are rejected, so callers
            // always receive a non-empty string.
            if (string.IsNullOrEmpty(result))
                throw new BrisaRexException(/*La chiave*/"The requested key " + key + /*non è stata trovata nel resource file o il file non è corretto.*/" is not found in resource file or resoure file is not correct.");

            return result;
        }
    }
}
