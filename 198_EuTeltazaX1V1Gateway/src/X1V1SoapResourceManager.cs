using System;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Reflection;
using Eu.Teltaza.X1V1Gateway;
using Eu.Teltaza.X1V1Gateway.EnvelopeResources;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Risorse delle buste SOAP
    /// </summary>
    internal class X1V1SoapResourceManager
    {         
        /// <summary>
        /// Risorse
        /// </summary>
        static ResourceManager resMgr;
        
        /// <summary>
        /// Null until SetLanguage or Culture sets it; a null culture makes ResourceManager use the
        /// current UI culture.
        /// </summary>
        static CultureInfo resCulture;

        /// <summary>
        /// File delle risorse
        /// </summary>        
        const string resourcesFileName = "Eu.Teltaza.X1V1Gateway.EnvelopeResources.X1V1SoapEnvelopeResources";

        /// <summary>
        /// Classe delle risorse
        /// </summary>
        internal X1V1SoapResourceManager() { }

        /// <summary>
        /// SoapResourceManager
        /// </summary>
        internal static ResourceManager SoapResourceManager
        {
            get
            {
                // Creation is lazy and has no lock, so two threads may each build a manager on
                // first use; the last assignment wins.
                if (resMgr == null)
                {
                    ResourceManager temp = new ResourceManager(resourcesFileName, typeof(X1V1SoapEnvelopeResources).Assembly);
                    resMgr = temp;
                }
                return resMgr;
            }
        }

        /// <summary>
        /// Imposta il linguaggio di riferimento
        /// </summary>
        internal static CultureInfo Culture
        {
            get { return resCulture; }
            set { resCulture = value; }
        }

        /// <summary>
        /// Imposta il linguaggio di riferimento
        /// </summary>
        /// <param name="Language">Linguaggio di riferimento</param>
        internal static void SetLanguage(string Language)
        {
            // A null or empty language leaves the current culture untouched. An unknown culture
            // name throws CultureNotFoundException from here.
            if (!String.IsNullOrEmpty(Language))
                resCulture = new CultureInfo(Language);
        }

        /// <summary>
        /// Restituisce la risorsa di riferimento.
        /// </summary>
        /// <param name="key">Chiave relativa alla risorsa.</param>
        internal static string Get(string key)
        {
            string resourceResult = null;

            try
            {
                // Every failure in the lookup is reported as a missing resource file, whatever the
                // real cause.
                resourceResult = SoapResourceManager.GetString(key, resCulture);
            }
            catch (Exception)
            {
                throw new X1V1GatewayException("Eu.Teltaza.X1V1Gateway - File Eu.Teltaza.X1V1Gateway.EnvelopeResources.X1V1SoapEnvelopeResources.resources non trovato! Impossibile procedere!");
            }

            // A key that is missing or has an empty value is treated as an error, so callers never
            // receive null or an empty string.
            if (String.IsNullOrEmpty(resourceResult))
                throw new X1V1GatewayException("Eu.Teltaza.X1V1Gateway - La risorsa '" + key + "' non è stata trovata. Impossibile procedere!");

            return resourceResult;
        }
        
        /// <summary>
        /// Restituisce il percorso dell'Executing Assembly
        /// </summary>
        /// <returns>Cartella dell'Executing Assembly</returns>
        internal static string GetExecutingAbsolutePath()
        {
            // CodeBase is a URI, so the path is unescaped to turn sequences like %20 back into
            // spaces. The returned directory always ends with a backslash.
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(codeBase);
            string path = Uri.UnescapeDataString(uri.Path);

            return Path.GetDirectoryName(path) + @"\";
        }      
    }
}
