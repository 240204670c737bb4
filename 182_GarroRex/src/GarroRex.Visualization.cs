using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using GarroRex.VisualizzaDematServiceReference;
using Utility.SoapClient;

namespace GarroRex
{
    public partial class GarroRex
    {
        /// <summary>
        /// Added (the DOGE gate, 207, calls it for an SSN prescription): asks the DOGE view service
        /// (ArsenalVisualizzaPrescritto at urlVisualizzaDemat) for the prescription nre and answers in
        /// the form of CallVisualizationServiceNoSSN: "0processed", a newline and "state - meaning"
        /// for result code 0, the "code - text" error lines for 3 and 4, "Codice: code - text" for a
        /// SAML or SOAP fault and the bare error text for any other failure.
        /// </summary>
        public static string CallVisualizationService(string nre, ICredentials credentialsWithProxy, string cfIntestatarioCredenzialiSAML,
            string cfUtenteCorrente, string cfTitolareAssistito, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration,
            string codiceOTP, X509Certificate2 certificatoAutenticazionePerDemat, string urlVisualizzaDemat, LogExFunction delegateLog,
            LogFileFunction delegateLogFile = null, string serviceAudience = null)
        {
            X509Certificate2 certFSE = ManagerProxy.getInstance().CertManager.getResourceForAsl(Environment.MachineName, null, null)
                ?? new X509Certificate2(Eu.Teltaza.MilleCommons.Resources.Properties.Resources.fse);
            var request = new VisualizzaPrescrittoRichiesta
            {
                pinCode = MilleUtils.EncryptBase64((RSACryptoServiceProvider)certFSE.PublicKey.Key, credentialsWithProxy.Pincode),
                nre = nre,
                cfMedico = cfTitolareAssistito
            };
            var client = new ArsenalVisualizzaPrescritto(delegateLog, delegateLogFile) { Url = urlVisualizzaDemat };
            client.Timeout = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("DematResponseTimeout", MethodBase.GetCurrentMethod().Name, codiceRegioneForLoadConfiguration), out int timeout) ? timeout : 10000;
            if (credentialsWithProxy.ProxyEnabled)
            {
                client.ProxyServer = credentialsWithProxy.ProxyServer;
                client.ProxyUsername = credentialsWithProxy.ProxyUsername;
                client.ProxyPassword = credentialsWithProxy.ProxyPassword;
            }
            try
            {
                client.Assertion = GetSamlAssertion_VENETO(urlVisualizzaDemat, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, cfTitolareAssistito, string.Empty, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, codiceOTP, delegateLog, delegateLogFile, serviceAudience).Assertion;
                VisualizzaPrescrittoRicevuta res = client.visualizzaPrescritto(request, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                string resultFinal = string.Empty;
                switch (res.codEsitoVisualizzazione)
                {
                    case "0":
                        string processed = res.statoProcesso == "CA" ? VenetoMessage.MSG_SERV_PROCESSING
                            : res.statoProcesso == "KO" ? VenetoMessage.MSG_SERV_NON_RAGG_KO_INIT_PROC
                            : res.statoProcesso == "AP" ? VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT : string.Empty;
                        return "0processed" + Environment.NewLine + res.statoProcesso + " - " + processed;
                    case "3":
                    case "4":
                        foreach (erroreRicettaType er in res.ElencoErroriRicette ?? new erroreRicettaType[0])
                            resultFinal = resultFinal + (string.IsNullOrEmpty(resultFinal) ? string.Empty : Environment.NewLine) + er.codEsito + " - " + er.esito;
                        return resultFinal;
                    default:
                        return "0processed" + Environment.NewLine + res.codEsitoVisualizzazione;
                }
            }
            catch (SoapClientException scex)
            {
                log.Error("CallVisualizationService: " + scex.Message);
                return "Codice: " + scex.Code + " - " + scex.Message;
            }
            catch (Exception ex)
            {
                GenerateFile(TraceExtension.TraceExtension.XmlRequest, "SSN_Visualization_Exception", ex, cfTitolareAssistito, codiceRegioneForLoadConfiguration);
                return ex.Message;
            }
        }
    }
}
