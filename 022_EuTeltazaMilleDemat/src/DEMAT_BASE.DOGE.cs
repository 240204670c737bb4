using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;

// The gate reads the stylesheets' embedded includes through this assembly's resources.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DEMAT_DOGE")]

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>The members the DOGE gate (207, DEMAT_DOGE.dll) takes from the base, as in the gate base of 153.</summary>
    public abstract partial class DEMAT_BASE
    {
        /// <summary>A forced send goes out as a normal one unless the region tells them apart.</summary>
        protected virtual ServerResponseStatusType SendForcedDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            return SendDematPrescription(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        /// <summary>The reasons ("|"-separated) the user may give to force a prescription; none by default.</summary>
        protected virtual string GetReasonToForcePrescription(string xmlMwPrescription)
        {
            return string.Empty;
        }

        /// <summary>The reminder's root (a root-anchored XPath) and its prescription list, relative to it.</summary>
        protected virtual string ReminderRootElement()
        {
            return "//RicettaDemat";
        }

        protected virtual string ReminderPrescriptionElement()
        {
            return "/ElencoPrescrizioni";
        }

        /// <summary>The regional dispositions code of the prescription type (e.g. "1_2"), put in the reminder.</summary>
        protected string disposizioniRegionali { get; set; }

        /// <summary>The prescription type (tipo_impegnativa, upper case) of a host prescription; empty when it cannot be read.</summary>
        protected string GetPrescriptionTypeFromXmlMwPrescription(string xmlMwPrescription)
        {
            try
            {
                var pXml = new XmlDocument();
                pXml.LoadXml(xmlMwPrescription);
                return (pXml.SelectSingleNode(pXml.DocumentElement.Name + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa")?.InnerText ?? string.Empty).ToUpper();
            }
            catch (Exception e)
            {
                LogError("problemi nel recupero tipo impegnativa", e);
                return string.Empty;
            }
        }

        /// <summary>Writes a document to the project's log folder.</summary>
        protected void LogFile(string content, string relFileName, bool overwrite) => DelegateLogFileFunction?.Invoke(content, projectId + "/" + relFileName, overwrite);
        protected void LogFile(XmlDocument content, string relFileName, bool overwrite) => LogFile(content?.OuterXml, relFileName, overwrite);

        /// <summary>
        /// The DOGE send request (InvioPrescrittoRichiesta) of a host prescription: the stylesheet's
        /// output with the patient code (codiceAss) encrypted with the certificate's public key.
        /// </summary>
        public static string VENETO_GetXmlExternalPrescription(string xmlMwPrescription, Type xsl, X509Certificate2 cert, LogExFunction logFunction, LogFileFunction logFileFunction)
        {
            try
            {
                xmlMwPrescription = MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription);
                var doc = new XmlDocument();
                doc.LoadXml(MilleUtils.TransformXml(xmlMwPrescription, xsl));
                XmlNode cfAss = doc.SelectSingleNode("//InvioPrescrittoRichiesta/codiceAss");
                if (cfAss != null && !string.IsNullOrEmpty(cfAss.InnerText))
                    cfAss.InnerText = MilleUtils.EncryptBase64((RSACryptoServiceProvider)cert.PublicKey.Key, cfAss.InnerText);
                logFileFunction?.Invoke(xmlMwPrescription, "DOGE/XML_MW_DEMAT.xml", true);
                logFileFunction?.Invoke(doc.OuterXml, "DOGE/XML_DOGE_DEMAT.xml", true);
                return doc.InnerXml;
            }
            catch (Exception ex)
            {
                logFunction?.Invoke("Fallita trasformazione da xml_mw a xml DOGE: " + ex.Message, LogLevel.Error, nameof(VENETO_GetXmlExternalPrescription), ex);
                return null;
            }
        }
    }
}
