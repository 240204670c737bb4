using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Beans;
using System.Xml;
using System.Xml.Xsl;
using Utility;
using DAO;
using log4net;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;

/// <summary>
/// Metodi di supporto alla gestione del Piano Terapeutico (Wrapper)
/// </summary>
namespace PianiTerapeuticiCom
{
    /// <summary>
    /// Classe di gestione del Piano Terapeutico (Wrapper)
    /// </summary>
    public partial class PianiTerapeutici : IPianiTerapeutici, IDisposable
    {
        /// <summary>
        /// Metodo che permette l'annullamento di un piano terapeutico
        /// </summary>
        /// <param name="userId">Identificativo dell'utente</param>
        /// <param name="patientId">Identificativo del paziente</param>
        /// <param name="protocollo">Identificativo del piano terapeutico</param>
        /// <returns>Stringa contenente il risultato dell'annullamento del piano terapeutico in formato XML</returns>
        /// <exception cref="Exception">In caso di errori viene costruito un XML di errore</exception>
        public string AnnullaPT(string userId, string patientId, string protocollo)
        {

            string rootName = "ElencoPianiTerapeutici";
            IUser user = null;
            bool tryReleaseCredentials = false;

            XmlDocument xmlResult = new XmlDocument();
            // The root is built before the try so that an early failure still returns an XML
            // document with this root, carrying the error.
            xmlResult.LoadXml("<" + rootName + " />");

            try
            {
                List<string> pluginNames = null;
                IPaziente patientInfo = null;

                user = GetDataFromDB(userId, patientId, out pluginNames, out patientInfo);

                LoadServiceAssembly(user, pluginNames);

                // The plugin is bound at run time by method name, so it must expose a matching
                // AnnullaPT. The out flag is passed by reference, so a value it sets before
                // throwing is still seen by the catch block.
                xmlResult = ((dynamic)activePlugin).AnnullaPT(xmlResult, user, patientInfo, protocollo, out tryReleaseCredentials);

                return xmlResult.InnerXml;

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Credentials are released only when the plugin has flagged that it took them. A
                // failure in GetDataFromDB or LoadServiceAssembly leaves the flag false.
                if (tryReleaseCredentials)
                {
                    lockCredential(user, idCredenziali);
                }
                // This is null only when the plugin returned null. Reading InnerXml then throws,
                // and with no document to carry the error, the exception is rethrown.
                if (xmlResult != null)
                {
                    SetErrorInXml(xmlResult, ex.Message);

                    return xmlResult.InnerXml;
                }
                else
                    throw ex;

            }

        }


        /// <summary>
        /// Metodo che permette l'interruzione di un piano terapeutico
        /// </summary>
        /// <param name="userId">Identificativo dell'utente</param>
        /// <param name="patientId">Identificativo del paziente</param>
        /// <param name="protocollo">Identificativo del piano terapeutico</param>
        /// <returns>Stringa contenente il risultato dell'interruzione del piano terapeutico in formato XML</returns>
        /// <exception cref="Exception">In caso di errori viene costruito un XML di errore</exception>
        public string InterrompiPT(string userId, string patientId, string protocollo)
        {

            string rootName = "ElencoPianiTerapeutici";
            IUser user = null;
            bool tryReleaseCredentials = false;

            XmlDocument xmlResult = new XmlDocument();
            xmlResult.LoadXml("<" + rootName + " />");

            try
            {
                List<string> pluginNames = null;
                IPaziente patientInfo = null;

                user = GetDataFromDB(userId, patientId, out pluginNames, out patientInfo);

                LoadServiceAssembly(user, pluginNames);

                // This mirrors AnnullaPT: the plugin may replace the document, and the out flag
                // set before a throw is still seen by the catch block.
                xmlResult = ((dynamic)activePlugin).InterrompiPT(xmlResult, user, patientInfo, protocollo, out tryReleaseCredentials);

                return xmlResult.InnerXml;

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Release credentials only if the plugin flagged that it took them.
                if (tryReleaseCredentials)
                {
                    lockCredential(user, idCredenziali);
                }
                // This is null only when the plugin returned null; in that case the exception is
                // rethrown instead of written into XML.
                if (xmlResult != null)
                {
                    SetErrorInXml(xmlResult, ex.Message);

                    return xmlResult.InnerXml;
                }
                else
                    throw ex;
            }

        }
    }
}
