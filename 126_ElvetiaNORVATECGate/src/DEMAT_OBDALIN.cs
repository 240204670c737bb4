/*
 * Adapts the shared demat prescription flow inherited from DEMAT_MELSARIX to one regional service.
 * It overrides the hooks that decide which checks apply, builds the outgoing prescription XML
 * through an XSL transform, and sends prescriptions and cancellations through SOAP proxies.
 * Non-SSN requests whose DataSetVersion starts with "2" are handed to the base class. Every other
 * request is mapped element by element from the transformed XML onto the request objects, and
 * result codes and exception messages are translated into ServerResponseStatusType values plus
 * user messages. The "ALTRO" entry of responseMetadata.RegionalParameters is shared state: failed
 * sends set it to "S", while send exceptions and DoRedPrescription set it to "N". The static
 * loggers used in the exception paths are assigned only by Init.
 */
using Elvetia.Log;
using System;
using System.Xml;
using System.IO;
using System.Net;
using log4net;
using System.Globalization;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleDemat;

using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Beans;
using Beans.Commons;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using DAO_BASE;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// Class for demat prescription load
    /// <br>Contains all methods for the demat prescription flow</br>
    /// </summary>
    public class DEMAT_OBDALIN : DEMAT_MELSARIX
    {
        /// <summary>
        /// Both loggers are static, so every instance of the class shares them and they are
        /// reassigned each time any instance runs Init. _logger receives prescription send failures
        /// and _loggerCanc receives cancellation failures, each together with the captured request
        /// XML.
        /// </summary>
        private static ILog _logger;
        private static ILog _loggerCanc;

        /// <summary>
        /// Init method for DEMAT_OBDALIN
        /// </summary>
        /// <param name="projectId">projectId</param>
        public override void Init(string projectId, Dictionary<string, Object> sessionParameters)
        {
            // Logging is set up before base.Init runs. asyncNorvatecQueueManagment is switched on
            // only after base.Init returns without throwing, so a failing base initialisation
            // leaves the flag untouched.
            try
            {
                inizializzaLog();
                base.Init(projectId, sessionParameters);
                asyncNorvatecQueueManagment = true;
            }
            catch (Exception ex)
            {
                // The failure is written through the base logger and then rethrown, so the caller
                // still sees Init fail.
                base.LogError("DEMAT_EMILIA_ROMAGNA.cs - Init", ex, "");
                throw ex;
            }
        }

        /// <summary>
        /// Registers a logger repository under the adapter id from its config file and then takes
        /// two named loggers from that repository: one for sends and one, with the CANC suffix, for
        /// cancellations.
        /// </summary>
        private void inizializzaLog()
        {
            string idAdapter = "DEMAT_OBDALIN";
            // The logger configuration is read from a NORVATEC folder under the application base
            // directory, in a file named after the adapter id.
            string pathFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NORVATEC"), idAdapter + ".Log.config");
            LoggerManager.AddToLogger(idAdapter, new FileInfo(pathFile));
            // Both loggers are taken from the repository registered on the line above under the
            // same id, so the AddToLogger call has to come first.
            _logger = LogManager.GetLogger(idAdapter, "DEMAT_OBDALIN");
            _loggerCanc = LogManager.GetLogger(idAdapter, "DEMAT_OBDALINCANC");
        }

        /// <summary>
        /// Check if iup is required for nre generation
        /// </summary>
        protected override bool IsIupRequiredForDemat()
        {
            // Always false: this adapter never asks for an IUP before NRE generation. This matches
            // GetIupForDematPrescription, which returns only empty strings.
            return false;
        }

        /// <summary>
        /// Check if iup is required for red
        /// </summary>
        protected override bool IsIupRequiredForRed()
        {
            // Compares the trimmed, lower-cased flag with "t". For example, "T" or " t " gives
            // true and "F" gives false. A null Concesso_ssn throws NullReferenceException from
            // Trim.
            return prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "t";
        }

        /// <summary>
        /// Check if a cancellation is required when the prescription times out
        /// </summary>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            // Always false, so a prescription timeout never calls for a cancellation in this
            // adapter.
            return false;
        }

        /// <summary>
        /// Always false: a rejected demat prescription is never flagged as one to print without
        /// sending.
        /// </summary>
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return false;
        }


        /// <summary>
        /// Every prescription passes this check; the pre-send XML argument is not inspected at all.
        /// </summary>
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescriptionPre)
        {
            return true;
        }

        /// <summary>
        /// Always false, so this adapter never asks for a separate login step.
        /// </summary>
        protected override bool IsLoginRequested()
        {
            return false;
        }

        /// <summary>
        /// Returns empty strings for the IUP and for both messages. This is consistent with
        /// IsIupRequiredForDemat, which always returns false.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            return string.Empty;
        }

        #region Method for external prescription generation

        
        /// <summary>
        /// Turns the internal prescription XML into the service XML in four steps: choose a
        /// stylesheet, strip invalid characters, transform, then encrypt testata1. As a last step
        /// it may add a RED marker to altro.
        /// </summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            Type xslExternalPrescription = null;
            // For non-SSN prescriptions the base stylesheet is taken.
            // base.GetXslForExternalPrescription is a non-virtual call that bypasses this class's
            // override, and that override returns the same stylesheet as the else branch.
            if (find_nonSsn())
            {
                xslExternalPrescription = base.GetXslForExternalPrescription();
            }
            else
            {
                xslExternalPrescription = MilleUtils.GetXsl("xslWriteDematPrescrLIG.xsl");
            }

            // The authentication certificate is looked up by the current user's region code. Its
            // public key encrypts testata1 below, and CallPrescriptionService looks up the same
            // resource to encrypt the pin code.
            X509Certificate2 certificatoAutenticazionePerDemat = DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForRegion("millewin.cert.certificatoAutenticazionePerDemat", utenteCorrente.CodiceRegione);

            LogDebug("DEMAT_OBDALIN_2X.cs - GetXmlExternalPrescription", null, "");
            // The certificate's public key must be an RSA key exposed as RSACryptoServiceProvider;
            // any other key type makes this cast throw InvalidCastException.
            System.Security.Cryptography.RSACryptoServiceProvider rsa = (System.Security.Cryptography.RSACryptoServiceProvider)certificatoAutenticazionePerDemat.PublicKey.Key;

            LogDebug("DEMAT_OBDALIN_2X.cs - GetXmlExternalPrescription", null, "");
            // Characters that XML does not allow are removed first, because the XML parser rejects
            // them when the transform and LoadXml read the text.
            xmlMwPrescription = MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription);

            LogDebug("DEMAT_OBDALIN_2X.cs - GetXmlExternalPrescription", null, "");
            XmlDocument xmlExternalPrescription = new XmlDocument();
            xmlExternalPrescription.LoadXml(MilleUtils.TransformXml(xmlMwPrescription, xslExternalPrescription, DAO.Millewin.ManagerProxy.getInstance().XmlResolver));

            LogDebug("DEMAT_OBDALIN_2X.cs - GetXmlExternalPrescription", null, "");
            // testata1 is replaced by its RSA-encrypted Base64 form only when the element exists
            // and has text. A missing or empty element is left as it is.
            XmlNode tagPin = xmlExternalPrescription.SelectSingleNode("/elencoRicette/testata1");
            if (tagPin != null && !string.IsNullOrEmpty(tagPin.InnerText))
            {
                tagPin.InnerText = MilleUtils.EncryptBase64(rsa, tagPin.InnerText);
            }

            // The regional parameters are encoded to parameter XML and decoded again, which yields
            // a QueueParameter dictionary that can be read with GetParameter.
            Dictionary<String, QueueParameter> parameters = responseMetadata.RegionalParameters.EncodeToParamsXml().DecodeParameters();
            var altro = parameters.GetParameter("ALTRO");
            string paramRED = parameters.GetParameter("RED");
            // Only an exact "S" for RED adds the marker, and nothing is added when altro is
            // missing. Because InnerText is assigned, the text "<nRicRed>1</nRicRed>" is stored as
            // escaped character data at the end of altro, not as a child element.
            if (paramRED == "S")
            {
               XmlNode altroNode = xmlExternalPrescription.SelectSingleNode("/elencoRicette/altro");
               if (altroNode != null)
               {
                   altroNode.InnerText = altroNode.InnerText + "<nRicRed>1</nRicRed>";
               }
            }

            // Both messages are always empty on return; failures surface as exceptions from the
            // transform, from LoadXml or from the cast.
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return xmlExternalPrescription.InnerXml;
        }

        

        #endregion

        #region Method for external cancellation generation

        
        /// <summary>
        /// For non-SSN prescriptions the base class builds the cancellation. Otherwise the internal
        /// XML is returned unchanged, and CallCancellationService reads /elencoRicette/cfMedico1
        /// and /elencoRicette/nre directly from whatever XML it is given.
        /// </summary>
        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            if (find_nonSsn())
            {
                return base.GetXmlExternalCancellation(xmlMwCancellation, out notifyMessage, out internalMessage);
            }
            else
            {
                return xmlMwCancellation;
            }
        }

        #endregion

        /// <summary>
        /// Routes the send. A non-SSN request whose DataSetVersion starts with "2" (for example
        /// "2.1") goes to the base CallPrescriptionService, and its isRed out value is not used
        /// afterwards. Every other request goes to this class's overload. A null DataSetVersion
        /// throws on StartsWith, but only when find_nonSsn is true.
        /// </summary>
        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            bool isRed = false;
            // 0 is the enum's default value; both branches overwrite it.
            ServerResponseStatusType serverResponseStatusType = 0;
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith("2"))
            {
                serverResponseStatusType = base.CallPrescriptionService(xmlExternalPrescription, out isRed, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }
            else
            {
                serverResponseStatusType = CallPrescriptionService(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }

            // Confirmed and Warning leave ALTRO alone, and any other status sets it to "S" if the
            // key is already present; the key is never added. On the local branch this overwrites
            // the "N" that the exception handler of CallPrescriptionService wrote, so after a
            // timeout or no response ALTRO ends as "S".
            switch (serverResponseStatusType)
            {
                case ServerResponseStatusType.Confirmed:
                case ServerResponseStatusType.Warning:
                    break;
                default:
                    if (responseMetadata.RegionalParameters.ContainsKey("ALTRO"))
                    {
                        responseMetadata.RegionalParameters["ALTRO"] = "S";
                    }
                    break;
            }

            return serverResponseStatusType;
        }

        
        /// <summary>
        /// Resets ALTRO to "N" before the base RED handling runs. A null responseMetadata skips the
        /// reset, and a missing key is not added.
        /// </summary>
        protected override void DoRedPrescription(GenesisType redPrescriptionGenesisType, string notifyMessage, string internalMessage)
        {
            if (responseMetadata!=null && responseMetadata.RegionalParameters.ContainsKey("ALTRO"))
            {
                responseMetadata.RegionalParameters["ALTRO"] = "N";
            }

            base.DoRedPrescription(redPrescriptionGenesisType, notifyMessage, internalMessage);
        }

        /// <summary>
        /// Reuses the base client and replaces only its Url. The URL comes from the same property
        /// key that the SSN send and cancel calls read, so one configured value sets the endpoint
        /// of each of these clients. The service-specific default applies only when that value is
        /// empty.
        /// </summary>
        protected override Eu.Teltaza.MilleDemat.InvioDematNonSsnServiceReference.demInvioPrescrittoRicettaBianca GetClient_PrescriptionNonSsn()
        {
            Eu.Teltaza.MilleDemat.InvioDematNonSsnServiceReference.demInvioPrescrittoRicettaBianca clientPrescriptionNonSsn = base.GetClient_PrescriptionNonSsn();
            string impostazioni = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(g_PROJECT_ID + ".UrlWebService",  "DEMAT",  utenteCorrente.CodiceRegione);
            if (String.IsNullOrEmpty(impostazioni))
            {
                impostazioni = "https://demservizi.obdalinsalute.it/demInvioNSWeb/InvioDemat_EP";
            }
            clientPrescriptionNonSsn.Url = impostazioni;
            return clientPrescriptionNonSsn;
        }

        /// <summary>
        /// Same pattern as the non-SSN send client: the base client gets the shared configured URL,
        /// or the cancellation default when none is set.
        /// </summary>
        protected override Eu.Teltaza.MilleDemat.AnnullaDematNonSsnServiceReference.demAnnullaPrescrittoRicettaBianca GetClient_CancellationNonSsn()
        {
            Eu.Teltaza.MilleDemat.AnnullaDematNonSsnServiceReference.demAnnullaPrescrittoRicettaBianca clientCancellationNonSsn = base.GetClient_CancellationNonSsn();
            string impostazioni = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(g_PROJECT_ID + ".UrlWebService",  "DEMAT",  utenteCorrente.CodiceRegione);
            if (String.IsNullOrEmpty(impostazioni))
            {
                impostazioni = "https://demservizi.obdalinsalute.it/demAnnullaNSWeb/AnnullaDemat_EP";
            }
            clientCancellationNonSsn.Url = impostazioni;
            return clientCancellationNonSsn;
        }

        /// <summary>
        /// Looks up the same certificate resource as elsewhere, but passes a fixed resource name
        /// where the other lookups pass the user's region code.
        /// </summary>
        protected override X509Certificate2 GetCryptoCertificate()
        {
            return DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForRegion("millewin.cert.certificatoAutenticazionePerDemat", "SalDEMATMierr");
        }

        #region Calling services methods

        /// <summary>
        /// Method for calling web service for demat prescription
        /// </summary>
        /// <param name="xmlExternalPrescription">xmlExternalPrescription</param>
        /// <param name="xmlInternalResponse">xmlInternalResponse</param>
        /// <param name="notifyMessage">notifyMessage</param>
        /// <param name="internalMessage">internalMessage</param>
        public ServerResponseStatusType CallPrescriptionService(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = string.Empty;

            // The XML is parsed before the try block. A parse error, or a missing element read
            // further down, throws out of this method to the caller instead of being mapped to a
            // status.
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xmlExternalPrescription);
            // ServicePointManager settings are process-wide. From here on, every HTTPS request in
            // the app domain accepts a server certificate only when there are no SSL policy
            // errors, and may use TLS 1.0, 1.1 or 1.2.
            ServicePointManager.ServerCertificateValidationCallback = delegate ( Object obj, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
            {
                return (errors == System.Net.Security.SslPolicyErrors.None);
            };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            SalInvioDematWebReference.demInvioPrescritto objWebService;
            // The endpoint comes from the project-scoped UrlWebService property for the user's
            // region, and the default send endpoint is used when it is empty.
            string impostazioni = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(g_PROJECT_ID + ".UrlWebService",  "DEMAT",  utenteCorrente.CodiceRegione);
            if (string.IsNullOrEmpty(impostazioni))
            {
                impostazioni = "https://demservizi.obdalinsalute.it/demInvioWeb/InvioDemat_EP";
            }
            LogDebug("'INVIO UrlWebService " + impostazioni, null, "");
            objWebService = new SalInvioDematWebReference.demInvioPrescritto();
            objWebService.Url = impostazioni;

            // The same credentials are applied twice: as a NetworkCredential for HTTP
            // authentication and as the proxy's own Username and Password properties.
            NetworkCredential netCred = new NetworkCredential(credenzialiPerDemat.Username, credenzialiPerDemat.Password);
            objWebService.Credentials = netCred;
            objWebService.Username = credenzialiPerDemat.Username;
            objWebService.Password = credenzialiPerDemat.Password;
            LogDebug("'INVIO Username " + objWebService.Username, null, "");

            // The timeout is in milliseconds. A numeric config value is taken as seconds, so "30"
            // becomes 30000. An empty value, "DEFAULT" or non-numeric text keeps 15000, and an
            // exception while reading the value (for example an OverflowException from
            // Convert.ToInt32) is swallowed, which also keeps 15000.
            int timeout = 15000;
            try
            {
                string impostazioni3 = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("millewin.provider.PRESCR.demat", "SalDEMATMierr", utenteCorrente.CodiceRegione);
                if (!string.IsNullOrEmpty(impostazioni3) && impostazioni3 != "DEFAULT" && Utility.GenericUtils.IsNumeric(impostazioni3))
                {
                    timeout = (Convert.ToInt32(impostazioni3) * 1000);
                }
            }
            catch (Exception) { }

            objWebService.Timeout = timeout;
            LogDebug("'INVIO Timeout " + timeout.ToString(), null, "");

            #region Parametri

            // The request object is filled from the transformed XML by absolute path.
            SalInvioDematWebReference.InvioPrescrittoRichiesta parametri = new SalInvioDematWebReference.InvioPrescrittoRichiesta();
            // The pin code is encrypted with the public key of the region's authentication
            // certificate and Base64 encoded; the plain pin is never put into the request.
            System.Security.Cryptography.RSACryptoServiceProvider rsa = (System.Security.Cryptography.RSACryptoServiceProvider)DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForRegion("millewin.cert.certificatoAutenticazionePerDemat", utenteCorrente.CodiceRegione).PublicKey.Key;
            parametri.pinCode = MilleUtils.EncryptBase64(rsa, credenzialiPerDemat.Pincode);
            // cfMedico1, codRegione, codASLAo and codSpecializzazione are copied unconditionally,
            // even when empty. Each path has to exist, or .InnerText throws
            // NullReferenceException.
            parametri.cfMedico1 = xDoc.SelectSingleNode("/elencoRicette/cfMedico1").InnerText;
            parametri.codRegione = xDoc.SelectSingleNode("/elencoRicette/codRegione").InnerText;
            parametri.codASLAo = xDoc.SelectSingleNode("/elencoRicette/codASLAo").InnerText;
            parametri.codSpecializzazione = xDoc.SelectSingleNode("/elencoRicette/codSpecializzazione").InnerText;
            // From here on, most optional fields are copied only when non-empty, so an empty
            // element leaves the request property at its default. The element itself must still
            // exist, because InnerText is read on the selected node.
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/cfMedico2").InnerText))
            {
                parametri.cfMedico2 = xDoc.SelectSingleNode("/elencoRicette/cfMedico2").InnerText;
            }

            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/codStruttura").InnerText))
            {
                parametri.codStruttura = xDoc.SelectSingleNode("/elencoRicette/codStruttura").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/testata1").InnerText))
            {
                parametri.testata1 = xDoc.SelectSingleNode("/elencoRicette/testata1").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/testata2").InnerText))
            {
                parametri.testata2 = xDoc.SelectSingleNode("/elencoRicette/testata2").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/nre").InnerText))
            {
                parametri.nre = xDoc.SelectSingleNode("/elencoRicette/nre").InnerText;
            }
            // tipoPrescrizione, dataCompilazione and tipoVisita are copied unconditionally, empty
            // or not.
            parametri.tipoPrescrizione = xDoc.SelectSingleNode("/elencoRicette/tipoPrescrizione").InnerText;
            parametri.dataCompilazione = xDoc.SelectSingleNode("/elencoRicette/dataCompilazione").InnerText;
            parametri.tipoVisita = xDoc.SelectSingleNode("/elencoRicette/tipoVisita").InnerText;
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/tipoRic").InnerText))
            {
                parametri.tipoRic = xDoc.SelectSingleNode("/elencoRicette/tipoRic").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/codiceAss").InnerText))
            {
                parametri.codiceAss = xDoc.SelectSingleNode("/elencoRicette/codiceAss").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/cognNome").InnerText))
            {
                parametri.cognNome = xDoc.SelectSingleNode("/elencoRicette/cognNome").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/indirizzo").InnerText))
            {
                parametri.indirizzo = xDoc.SelectSingleNode("/elencoRicette/indirizzo").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/oscuramDati").InnerText))
            {
                parametri.oscuramDati = xDoc.SelectSingleNode("/elencoRicette/oscuramDati").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/numTessSasn").InnerText))
            {
                parametri.numTessSasn = xDoc.SelectSingleNode("/elencoRicette/numTessSasn").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/socNavigaz").InnerText))
            {
                parametri.socNavigaz = xDoc.SelectSingleNode("/elencoRicette/socNavigaz").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/ricettaInterna").InnerText))
            {
                parametri.ricettaInterna = xDoc.SelectSingleNode("/elencoRicette/ricettaInterna").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/codEsenzione").InnerText))
            {
                // codEsenzione is the only header field that is trimmed before it is sent.
                parametri.codEsenzione = xDoc.SelectSingleNode("/elencoRicette/codEsenzione").InnerText.Trim();
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/nonEsente").InnerText))
            {
                parametri.nonEsente = xDoc.SelectSingleNode("/elencoRicette/nonEsente").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/reddito").InnerText))
            {
                parametri.reddito = xDoc.SelectSingleNode("/elencoRicette/reddito").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/codDiagnosi").InnerText))
            {
                parametri.codDiagnosi = xDoc.SelectSingleNode("/elencoRicette/codDiagnosi").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/descrizioneDiagnosi").InnerText))
            {
                parametri.descrizioneDiagnosi = xDoc.SelectSingleNode("/elencoRicette/descrizioneDiagnosi").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/dispReg").InnerText))
            {
                parametri.dispReg = xDoc.SelectSingleNode("/elencoRicette/dispReg").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/provAssistito").InnerText))
            {
                parametri.provAssistito = xDoc.SelectSingleNode("/elencoRicette/provAssistito").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/aslAssistito").InnerText))
            {
                parametri.aslAssistito = xDoc.SelectSingleNode("/elencoRicette/aslAssistito").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/indicazionePrescr").InnerText))
            {
                parametri.indicazionePrescr = xDoc.SelectSingleNode("/elencoRicette/indicazionePrescr").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/altro").InnerText))
            {
                parametri.altro = xDoc.SelectSingleNode("/elencoRicette/altro").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/classePriorita").InnerText))
            {
                parametri.classePriorita = xDoc.SelectSingleNode("/elencoRicette/classePriorita").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/statoEstero").InnerText))
            {
                parametri.statoEstero = xDoc.SelectSingleNode("/elencoRicette/statoEstero").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/istituzCompetente").InnerText))
            {
                parametri.istituzCompetente = xDoc.SelectSingleNode("/elencoRicette/istituzCompetente").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/numIdentPers").InnerText))
            {
                parametri.numIdentPers = xDoc.SelectSingleNode("/elencoRicette/numIdentPers").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/numIdentTess").InnerText))
            {
                parametri.numIdentTess = xDoc.SelectSingleNode("/elencoRicette/numIdentTess").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/dataNascitaEstero").InnerText))
            {
                parametri.dataNascitaEstero = xDoc.SelectSingleNode("/elencoRicette/dataNascitaEstero").InnerText;
            }
            if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/dataScadTessera").InnerText))
            {
                parametri.dataScadTessera = xDoc.SelectSingleNode("/elencoRicette/dataScadTessera").InnerText;
            }
            // The details array has one slot per child of elencoDettaglioRicetta. A missing
            // container throws, while an empty container gives an empty array.
            parametri.ElencoDettagliPrescrizioni = new SalInvioDematWebReference.dettaglioPrescrizioneType[xDoc.SelectSingleNode("/elencoRicette/elencoDettaglioRicetta").ChildNodes.Count];

            int indiceRicetta = 0;
            foreach (XmlNode node in xDoc.SelectSingleNode("/elencoRicette/elencoDettaglioRicetta").ChildNodes)
            {
                // Each detail element must contain every child read below; a missing child throws
                // NullReferenceException on InnerText.
                SalInvioDematWebReference.dettaglioPrescrizioneType dettaglioRicetta = new SalInvioDematWebReference.dettaglioPrescrizioneType();
                if (!string.IsNullOrEmpty(node.SelectSingleNode("codProdPrest").InnerText))
                {
                    dettaglioRicetta.codProdPrest = node.SelectSingleNode("codProdPrest").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("descrProdPrest").InnerText))
                {
                    dettaglioRicetta.descrProdPrest = node.SelectSingleNode("descrProdPrest").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("codGruppoEquival").InnerText))
                {
                    dettaglioRicetta.codGruppoEquival = node.SelectSingleNode("codGruppoEquival").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("descrGruppoEquival").InnerText))
                {
                    dettaglioRicetta.descrGruppoEquival = node.SelectSingleNode("descrGruppoEquival").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("testoLibero").InnerText))
                {
                    dettaglioRicetta.testoLibero = node.SelectSingleNode("testoLibero").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("descrTestoLiberoNote").InnerText))
                {
                    dettaglioRicetta.descrTestoLiberoNote = node.SelectSingleNode("descrTestoLiberoNote").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("nonSost").InnerText))
                {
                    dettaglioRicetta.nonSost = node.SelectSingleNode("nonSost").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("motivazNote").InnerText))
                {
                    dettaglioRicetta.motivazNote = node.SelectSingleNode("motivazNote").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("codMotivazione").InnerText))
                {
                    dettaglioRicetta.codMotivazione = node.SelectSingleNode("codMotivazione").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("notaProd").InnerText))
                {
                    dettaglioRicetta.notaProd = node.SelectSingleNode("notaProd").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("quantita").InnerText))
                {
                    dettaglioRicetta.quantita = node.SelectSingleNode("quantita").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("prescrizione1").InnerText))
                {
                    dettaglioRicetta.prescrizione1 = node.SelectSingleNode("prescrizione1").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("prescrizione2").InnerText))
                {
                    dettaglioRicetta.prescrizione2 = node.SelectSingleNode("prescrizione2").InnerText;
                }

                // These five values are read through the case-insensitive helper and copied
                // unconditionally, unlike the fields above.
                dettaglioRicetta.tipoAccesso = MilleUtils.GetCaseInsensitiveItemValue(node, "tipoAccesso");
                dettaglioRicetta.numeroNota = MilleUtils.GetCaseInsensitiveItemValue(node, "numeroNota");
                dettaglioRicetta.condErogabilita = MilleUtils.GetCaseInsensitiveItemValue(node, "condErogabilita");
                dettaglioRicetta.approprPrescrittiva = MilleUtils.GetCaseInsensitiveItemValue(node, "approprPrescrittiva");
                dettaglioRicetta.patologia = MilleUtils.GetCaseInsensitiveItemValue(node, "patologia");
                // The counter is incremented before use, so the first child is matched to
                // xDettaglioRicetta1, the second to xDettaglioRicetta2, and so on.
                // codiceNomenclatoreRegionale is read from the element found by that name rather
                // than from node, so the children must be named xDettaglioRicetta1..N in document
                // order.
                indiceRicetta++;
                if (!string.IsNullOrEmpty(xDoc.SelectSingleNode("/elencoRicette/elencoDettaglioRicetta/xDettaglioRicetta" + indiceRicetta).SelectSingleNode("codiceNomenclatoreRegionale").InnerText))
                {
                    dettaglioRicetta.codiceNomenclatoreRegionale = xDoc.SelectSingleNode("/elencoRicette/elencoDettaglioRicetta/xDettaglioRicetta" + indiceRicetta).SelectSingleNode("codiceNomenclatoreRegionale").InnerText;
                }
                if (!string.IsNullOrEmpty(node.SelectSingleNode("numsedute").InnerText))
                {
                    dettaglioRicetta.numsedute = node.SelectSingleNode("numsedute").InnerText;
                }

                // Converts the 1-based counter back to an array index: the third child fills slot
                // 2.
                parametri.ElencoDettagliPrescrizioni[(indiceRicetta - 1)] = dettaglioRicetta;
            }
            #endregion

            try
            {
                // The timestamps around the call give the service round-trip time in the debug
                // log.
                LogDebug("DEMAT_OBDALIN - CallPrescriptionService " + "start" + DateTime.Now.ToString("HH:mm:ss.fff"), null, "");
                SalInvioDematWebReference.InvioPrescrittoRicevuta objResult = objWebService.invioPrescritto(parametri);
                LogDebug("DEMAT_OBDALIN - CallPrescriptionService " + "end" + DateTime.Now.ToString("HH:mm:ss.fff"), null, "");

                string autenticazione = string.Empty;
                string nre = string.Empty;
                string notifMsg = string.Empty;
                string nomeProcedura = string.Empty;

                Dictionary<string, string> campiRegione = new Dictionary<string, string>();

                #region response interpretation

                // Set by TryParseExact below; if dataInserimento does not match the format, it
                // stays DateTime.MinValue.
                DateTime dataRichiesta;

                // Each communication code selects which variable receives its message. A later
                // entry with the same code overwrites an earlier one, and unknown codes are
                // ignored. For the two codes whose message carries the code and " #" as a prefix,
                // that prefix is removed.
                if (objResult.ElencoComunicazioni != null)
                {
                    foreach (SalInvioDematWebReference.comunicazioneType comunication in objResult.ElencoComunicazioni)
                    {
                        switch(comunication.codice)
                        {
                            case "4777":
                                nomeProcedura = comunication.messaggio;
                                break;
                            case "4778":
                                notifMsg = comunication.messaggio;
                                break;
                            case "4774":
                                nre = comunication.messaggio.Replace("4774 #", String.Empty);
                                break;
                            case "4775":
                                autenticazione = comunication.messaggio.Replace("4775 #", String.Empty);
                                break;
                        }
                    }

                    // Popolare codProdPrest e qta quando il codice TS è bigenerico 
                    string prestazioniGeneriche = string.Empty;
                    // The per-note lists are built only when communications are present. Otherwise
                    // campiRegione stays empty when it is passed to the internal response.
                    string regPrest = string.Empty;
                    string qtaPrest = string.Empty;
                    // Appends one entry per note to three strings, each entry followed by '@'.
                    // Position n in each string therefore refers to the same note; with no notes
                    // all three strings stay empty.
                    if (objResult.ElencoNota != null)
                    {
                        foreach (SalInvioDematWebReference.NotaType nota in objResult.ElencoNota)
                        {
                            prestazioniGeneriche += nota.progrPresc + '@';
                            regPrest += nota.codProdPrest + '@';
                            qtaPrest += nota.tipoAmbulatorio + '@';
                        }
                    }

                    // The dictionary is new, so these five Add calls cannot hit duplicate keys.
                    campiRegione.Add("ELENCOGENERICI", prestazioniGeneriche);
                    campiRegione.Add("ELENCOREGIONALI", regPrest);
                    campiRegione.Add("ELENCOQTA", qtaPrest);
                    campiRegione.Add("NOMEPROCEDURA", nomeProcedura);
                    campiRegione.Add("NOTIFMESSAGE", notifMsg);
                }

                // The insertion result maps as follows: "0" gives Confirmed, "2" gives Warning,
                // "1" gives Error or Rejected, and any other code gives Error with the code
                // appended to the message.
                switch (objResult.codEsitoInserimento)
                {
                    case "0":
                        {
                            internalMessage = string.Empty;
                            notifyMessage = string.Empty;
                            // The service date is expected in the ddMMyyyyHHmmss format, with the
                            // invariant-independent null provider meaning the current culture is
                            // used.
                            DateTime.TryParseExact(objResult.dataInserimento, "ddMMyyyyHHmmss", null, DateTimeStyles.None, out dataRichiesta);
                            // The internal response carries both the top-level codAutenticazione
                            // and nre of the result and the values extracted from the
                            // communications, plus the regional fields.
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(objResult.codAutenticazione, objResult.nre, dataRichiesta, string.Empty, autenticazione, nre, campiRegione);
                            return ServerResponseStatusType.Confirmed;
                        }
                    case "2":
                        {
                            notifyMessage = string.Empty;
                            // Error lines are joined with "\r\n" and with no leading break, and
                            // code "0601" is left out. For example, errors "0601 : a" and "0702 :
                            // b" give the notify text "0702 : b".
                            foreach (SalInvioDematWebReference.erroreRicettaType erroreRicetta in objResult.ElencoErroriRicette)
                            {
                                if (erroreRicetta.codEsito != "0601")
                                {
                                    notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : "\r\n") + erroreRicetta.codEsito + " : " + erroreRicetta.esito;
                                }
                            }
                            internalMessage = notifyMessage;
                            DateTime.TryParseExact(objResult.dataInserimento, "ddMMyyyyHHmmss", null, DateTimeStyles.None, out dataRichiesta);
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(objResult.codAutenticazione, objResult.nre, dataRichiesta, string.Empty, autenticazione, nre, campiRegione);

                            return ServerResponseStatusType.Warning;
                        }
                    case "1":
                        {
                            // On rejection ALTRO is set to "S" if the key exists;
                            // SendDematPrescription applies the same value again for this status.
                            if (responseMetadata.RegionalParameters.ContainsKey("ALTRO"))
                            {
                                responseMetadata.RegionalParameters["ALTRO"] = "S";
                            }

                            notifyMessage = string.Empty;
                            bool foundProblemCodiceFiscaleNonPresenteNelleBaseDatiSSN = false;
                            foreach (SalInvioDematWebReference.erroreRicettaType erroreRicetta in objResult.ElencoErroriRicette)
                            {
                                notifyMessage += (string.IsNullOrEmpty(notifyMessage)?string.Empty:"\r\n") + erroreRicetta.codEsito + " : " + erroreRicetta.esito;

                                // Rejected is returned only when the list has exactly one error
                                // and its code is 0602 or 0604. Two errors, one of them 0602, give
                                // Error with both lines joined.
                                if (erroreRicetta.codEsito == "0602" || erroreRicetta.codEsito == "0604")
                                {
                                    if(objResult.ElencoErroriRicette.Length == 1)
                                    {
                                        foundProblemCodiceFiscaleNonPresenteNelleBaseDatiSSN= true;
                                    }
                                }
                            }
                            internalMessage = notifyMessage;
                            xmlInternalResponse = string.Empty;

                            if(foundProblemCodiceFiscaleNonPresenteNelleBaseDatiSSN)
                            {
                                // The notify text is replaced by a fixed message, while
                                // internalMessage keeps the joined service errors.
                                notifyMessage = DematObdalinMessage.MSG_COD_FISC_NOT_ON_BD_SSN;
                                return ServerResponseStatusType.Rejected;
                            }

                            return ServerResponseStatusType.Error;
                        }
                    default:
                        // The unexpected code is appended to the fixed prefix; a code "9" yields
                        // MSG_SERV_NOT_COMPL followed by "9".
                        notifyMessage = DematObdalinMessage.MSG_SERV_NOT_COMPL + objResult.codEsitoInserimento;
                        internalMessage = notifyMessage;
                        xmlInternalResponse = string.Empty;

                        return ServerResponseStatusType.Error;
                }
                #endregion
            }
            catch (Exception exc)
            {
                // Any exception from the call or from reading its result sets ALTRO to "N" if the
                // key exists.
                if (responseMetadata.RegionalParameters.ContainsKey("ALTRO"))
                {
                    responseMetadata.RegionalParameters["ALTRO"] = "N";
                }
                LogError("DEMAT_OBDALIN - CallPrescriptionService Exception:" + exc.ToString(), null, "");

                #region logging
                // The request XML captured by the trace extension's static property is logged only
                // when it exists; it is paired with the doctor and region codes of the request.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    LoggerObject lo = new LoggerObject(TraceExtension.TraceExtension.XmlRequest.InnerXml, parametri.cfMedico1, parametri.codRegione);
                    _logger.Error(lo, exc);
                }
                #endregion

                // The lower-cased message is checked for keywords in this order, and the first
                // match wins. "Password expired, account locked" yields the password-expired
                // message. "The operation has timed out" contains "time" and is the only kind of
                // message that yields Timeout.
                if (exc.Message != null)
                {
                    if (exc.Message.ToLower().Contains("authentication"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("password"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_PASSW_EXPIRED;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("locked"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("username"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_CRED_NOT_VALID;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("password"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_CRED_NOT_VALID;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("proxy"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("time"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        return ServerResponseStatusType.Timeout;
                    }
                }

                // A message with none of the keywords becomes NoResponse with the generic
                // unreachable message.
                internalMessage = exc.Message;
                notifyMessage = DematObdalinMessage.MSG_SERV_NON_RAGG;

                return ServerResponseStatusType.NoResponse;
            }
            finally
            {
                // The finally block runs on every return and exception, writing the captured
                // request and response XML to the project log with logFileMaxSize.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, projectId, logPath, true, logFileMaxSize);
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, projectId, logPath, true, logFileMaxSize);
                }
            }
        }

        /// <summary>
        /// This is the same stylesheet GetXmlExternalPrescription uses for prescriptions that are
        /// not non-SSN.
        /// </summary>
        public override Type GetXslForExternalPrescription()
        {
            return MilleUtils.GetXsl("xslWriteDematPrescrLIG.xsl");
        }

        /// <summary>
        /// Metodo per la gestione della visualizzazione del promemoria
        /// </summary>
        /// <param name="previewParameters">parametri codificati della ricetta da visualizzare</param>
        /// <param name="certificatoAutenticazionePerDemat"></param>
        /// <param name="urlVisualizzaDemat"></param>
        /// <returns>link della pagina per la visualizzazione, stringa vuota se nre non è trovato</returns>
        public override string DematVisualization(string previewParameters, X509Certificate2 certificatoAutenticazionePerDemat, string urlVisualizzaDemat)
        {
            // Returns an empty string unless the visualization service is actually called.
            string link = string.Empty;

            // The preview parameters carry the credentials, NRE and visualization fields encoded
            // in a single string.
            Dictionary<String, QueueParameter> parameters = previewParameters.DecodeParameters();

            Credentials cred = new Credentials();
            cred.Username = parameters.GetParameter("USERNAME");
            cred.Password = parameters.GetParameter("PASSWORD");
            cred.Pincode = parameters.GetParameter("PINCODE");
            cred.ProxyServer = parameters.GetParameter("PROXYSERVER");
            cred.ProxyUsername = parameters.GetParameter("PROXYUSERNAME");
            cred.ProxyPassword = parameters.GetParameter("PROXYPASSWORD");


            // When the password equals the no-login marker, no call is made and the text
            // "BadRequest" is returned instead of a link.
            if (cred.Password == DEMAT_MELSARIX.PASSWORD_NONEEDTOLOGIN)
            {
                return System.Net.HttpStatusCode.BadRequest.ToString();
            }

            // Auth2F is stored on the instance before the visualization call, so it stays set for
            // later calls as well.
            Auth2F = parameters.GetParameter("AUTH2F");
            string nre = parameters.GetParameter("NRE");
            string nomeProcedura = parameters.GetParameter("NOMEPROCEDURA");
            string notifMessage = parameters.GetParameter("NOTIFMESSAGE");
            string projectIdParameter = parameters.GetParameter("PROJECTID");
            // isb3enabled is true unless ISB3ENABLED equals the given value exactly; a missing
            // parameter makes ?.Equals yield null, which also gives true. The visualization
            // service is called only when isb3enabled is false, that is, only when the parameter
            // matches that value.
            bool isb3enabled = parameters.GetParameter("ISB3ENABLED")?.Equals("B3NJTGM_MF") != true;

            if(!isb3enabled)
                link = CallVisualizationService(nre, nomeProcedura, isb3enabled, cred, notifMessage, projectIdParameter, certificatoAutenticazionePerDemat, urlVisualizzaDemat, DelegateLogFunction, DelegateLogFileFunction, String.Empty);
            return link;
        }

        /// <summary>
        /// The base client is built first and only its Url is changed. Unlike the other non-SSN
        /// clients, the URL comes from the argument rather than from properties, with a default
        /// when the argument is empty.
        /// </summary>
        protected override Eu.Teltaza.MilleDemat.VisualizzaDematNonSsnServiceReference.demVisualizzaPrescrittoRicettaBianca GetClient_VizualizationNonSsn(Credentials cred, X509Certificate2 certificatoAutenticazionePerDemat, string urlVisualizzaDemat)
        {
            Eu.Teltaza.MilleDemat.VisualizzaDematNonSsnServiceReference.demVisualizzaPrescrittoRicettaBianca clientVisualizzaDematNSSN = base.GetClient_VizualizationNonSsn(cred, certificatoAutenticazionePerDemat, urlVisualizzaDemat);

            if (string.IsNullOrEmpty(urlVisualizzaDemat))
            {
                urlVisualizzaDemat = "https://demservizi.obdalinsalute.it/demVisualizzaNSEWeb/Prescrizione/VisualizzaNsePE.aspx";
            }

            clientVisualizzaDematNSSN.Url = urlVisualizzaDemat;

            return clientVisualizzaDematNSSN;
        }


        /// <summary>
        /// Method for calling web service for cancellation
        /// </summary>
        /// <param name="xmlExternalCancellation">xmlExternalCancellation</param>
        /// <param name="xmlInternalResponse">xmlInternalResponse</param>
        /// <param name="notifyMessage">notifyMessage</param>
        /// <param name="internalMessage">internalMessage</param>
        protected override ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            // Uses the same routing rule as SendDematPrescription, but leaves ALTRO untouched
            // whatever the outcome.
            ServerResponseStatusType serverResponseStatusType = 0;
            bool isRed = false;

            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith("2"))
            {
                // The base cancellation's isRed out value is not used afterwards.
                serverResponseStatusType = base.CallCancellationService(xmlExternalCancellation, out isRed, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }
            else
            {
                serverResponseStatusType = CallCancellationService(xmlExternalCancellation, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }
            return serverResponseStatusType;
        }

        /// <summary>
        /// Method for calling web service for cancellation
        /// </summary>
        /// <param name="xmlExternalPrescription">xmlExternalPrescription</param>
        /// <param name="xmlInternalResponse">xmlInternalResponse</param>
        /// <param name="notifyMessage">notifyMessage</param>
        /// <param name="internalMessage">internalMessage</param>
        public ServerResponseStatusType CallCancellationService(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = string.Empty;

            XmlDocument xDoc = new XmlDocument();
            // As in the send path, a parse error or a missing cfMedico1 or nre element throws
            // before the try block and reaches the caller.
            xDoc.LoadXml(xmlExternalPrescription);
            // These are the same process-wide certificate and protocol settings as in the send
            // path, written again on every cancellation.
            ServicePointManager.ServerCertificateValidationCallback = delegate ( Object obj, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
            {
                return (errors == System.Net.Security.SslPolicyErrors.None);
            };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            SalAnnullaDematWebReference.demAnnullaPrescritto objWebService;
            // The same UrlWebService property as for sending is read, with the cancellation
            // endpoint as its own default.
            string impostazioni = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(g_PROJECT_ID + ".UrlWebService",  "DEMAT",  utenteCorrente.CodiceRegione);
            if (string.IsNullOrEmpty(impostazioni))
            {
                impostazioni = "https://demservizi.obdalinsalute.it/demAnnullaWeb/AnnullaDemat_EP";
            }
            objWebService = new SalAnnullaDematWebReference.demAnnullaPrescritto();
            objWebService.Url = impostazioni;

            NetworkCredential netCred = new NetworkCredential(credenzialiPerDemat.Username, credenzialiPerDemat.Password);
            objWebService.Credentials = netCred;
            objWebService.Username = credenzialiPerDemat.Username;
            objWebService.Password = credenzialiPerDemat.Password;
            // The cancellation timeout is a fixed 20 seconds; unlike the send path, it is not read
            // from configuration.
            objWebService.Timeout = 20000;

            SalAnnullaDematWebReference.AnnullaPrescrittoRichiesta parametri = new SalAnnullaDematWebReference.AnnullaPrescrittoRichiesta();
            System.Security.Cryptography.RSACryptoServiceProvider rsa = (System.Security.Cryptography.RSACryptoServiceProvider)DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForRegion("millewin.cert.certificatoAutenticazionePerDemat", utenteCorrente.CodiceRegione).PublicKey.Key;
            // The cancellation request needs only the first doctor code, the encrypted pin code
            // and the NRE.
            parametri.cfMedico = xDoc.SelectSingleNode("/elencoRicette/cfMedico1").InnerText;
            parametri.pinCode = MilleUtils.EncryptBase64(rsa, credenzialiPerDemat.Pincode);
            parametri.nre = xDoc.SelectSingleNode("/elencoRicette/nre").InnerText;

            try
            {
                SalAnnullaDematWebReference.AnnullaPrescrittoRicevuta objResult = objWebService.annullaPrescritto(parametri);

                // The cancellation result maps as follows: "0" gives Confirmed, "2" gives Warning,
                // "1" gives Error, and any other code gives Error with that code appended.
                switch (objResult.codEsitoAnnullamento)
                {
                    case "0":
                        internalMessage = string.Empty;
                        notifyMessage = string.Empty;
                        // The cancellation response is stamped with the local DateTime.Now, since
                        // no service date is read from the result.
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponse(string.Empty, objResult.nre, DateTime.Now, string.Empty, string.Empty, string.Empty);
                        return ServerResponseStatusType.Confirmed;
                    case "2":
                        notifyMessage = string.Empty;
                        foreach (SalAnnullaDematWebReference.erroreRicettaType erroreRicetta in objResult.ElencoErroriRicette)
                        {
                            // As with sends, warning lines are joined with "\r\n", but here code
                            // "0401" is the one left out.
                            if (erroreRicetta.codEsito != "0401")
                            {
                                notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : "\r\n") + erroreRicetta.codEsito + " : " + erroreRicetta.esito;
                            }
                        }
                        internalMessage = notifyMessage;
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponse(string.Empty, objResult.nre, DateTime.Now, string.Empty, string.Empty, string.Empty);
                        return ServerResponseStatusType.Warning;
                    // All error lines are kept, and this path never returns Rejected, unlike the
                    // send path.
                    case "1":
                        notifyMessage = string.Empty;
                        foreach (SalAnnullaDematWebReference.erroreRicettaType erroreRicetta in objResult.ElencoErroriRicette)
                        {
                            notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : "\r\n") + erroreRicetta.codEsito + " : " + erroreRicetta.esito;
                        }
                        internalMessage = notifyMessage;
                        xmlInternalResponse = string.Empty;
                        return ServerResponseStatusType.Error;
                    default:
                        notifyMessage = DematObdalinMessage.MSG_SERV_NOT_COMPL_CANC + objResult.codEsitoAnnullamento;
                        internalMessage = notifyMessage;
                        xmlInternalResponse = string.Empty;

                        return ServerResponseStatusType.Error;
                }
            }
            catch (Exception exc)
            {
                // The full exception is logged through the base logger, and the cancellation
                // logger below additionally gets the request XML when it was captured.
                LogError("DEMAT_EMILIA_ROMAGNA - SendDematCancellation: " + exc.Message, exc, "");

                // As in the send path, the request XML is logged only if the trace extension captured it.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    // The region code comes from the current user rather than from the request,
                    // which has no region field.
                    LoggerObject lo = new LoggerObject(TraceExtension.TraceExtension.XmlRequest.InnerXml, parametri.cfMedico, utenteCorrente.CodiceRegione);
                    _loggerCanc.Error(lo, exc);
                }

                // The keyword mapping matches the send path, first match wins; unmatched messages
                // return NoResponse.
                if (exc.Message != null)
                {
                    if (exc.Message.ToLower().Contains("authentication"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("password"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_PASSW_EXPIRED;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("locked"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("username"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_CRED_NOT_VALID;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("password"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_CRED_NOT_VALID;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("proxy"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }
                    else if (exc.Message.ToLower().Contains("time"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematObdalinMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        return ServerResponseStatusType.Timeout;
                    }
                }
                internalMessage = exc.Message;
                notifyMessage = DematObdalinMessage.MSG_SERV_NON_RAGG;

                return ServerResponseStatusType.NoResponse;
            }
            finally
            {
                // Captured request and response XML is written to the project log on every exit,
                // just as for sends.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, projectId, logPath, true, logFileMaxSize);
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, projectId, logPath, true, logFileMaxSize);
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds the XML for the printed memo. It strips invalid characters, applies the given
        /// stylesheet and then, when nonEsente has text, overwrites it with the trimmed
        /// codEsenzione. For example, codEsenzione " AB1 " with nonEsente "N" gives nonEsente
        /// "AB1", and an empty codEsenzione empties it. Both elements must exist or InnerText
        /// throws.
        /// </summary>
        protected override XmlDocument GetXmlExternalPrescriptionForMemo(string xmlMwPrescription, Type xslForExternalPrescription)
        {
            xmlMwPrescription = MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription);

            XmlDocument xmlExternalPrescription = new XmlDocument();
            xmlExternalPrescription.LoadXml(MilleUtils.TransformXml(xmlMwPrescription, xslForExternalPrescription, DAO.Millewin.ManagerProxy.getInstance().XmlResolver));

            string regionalExemptionCode = string.Empty;

            if (!string.IsNullOrEmpty(xmlExternalPrescription.SelectSingleNode("/elencoRicette/codEsenzione").InnerText))
            {
                regionalExemptionCode = xmlExternalPrescription.SelectSingleNode("/elencoRicette/codEsenzione").InnerText.Trim();
            }
            if (!string.IsNullOrEmpty(xmlExternalPrescription.SelectSingleNode("/elencoRicette/nonEsente").InnerText))
            {
                xmlExternalPrescription.SelectSingleNode("/elencoRicette/nonEsente").InnerText = regionalExemptionCode;
            }

            return xmlExternalPrescription;
        }
    }
}
