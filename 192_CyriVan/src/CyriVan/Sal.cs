/*
 * Exposes a COM object to the host program for a regional prescription system, wrapping three SOAP
 * services (a batch request, a summary of sends and a detailed list of prescription outcomes) and
 * one REST consent service. Each SOAP method sets process-wide TLS settings, takes its endpoint
 * from a registry value or a built-in default, calls the service, and turns the reply into an XML
 * string or throws. The consent path can start from the host's notification callback. That
 * callback decodes the notification payload, loads the patient and the doctor's stored
 * credentials, and asks for the consent. It then stores the result per prescription and counter in
 * a database table, using the connection parameters read once in the constructor.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.NORVATEC.Contract;
using DAO.Millewin;
using log4net;
using Newtonsoft.Json;
using TraceExtension;
using Utility;
using System.Linq;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Beans;
using System.Text;
using CyriVan.ElencoAnaliticoStatoInviiWebReference;

namespace CyriVan
{
    /// <summary>
    /// ClassInterfaceType.None means COM clients reach the object only through ISalCom, and the
    /// ProgId is the name they create it by; COM activation also needs the public parameterless
    /// constructor below.
    /// </summary>
    [ProgId("SalCom")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ISalCom))]
    [ClassInterface(ClassInterfaceType.None)]
    public class Sal : ISalCom, INorvatecNotification
    {
        #region attributi
        /// <summary>
        /// One static logger is shared by every instance; errors from all service calls are written
        /// here before being rethrown.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Sal));
        /// <summary>
        /// Connection parameters for the host database, used by the patient adapter, the consent
        /// table writes and the prescription lookup.
        /// </summary>
        private DBConnectionParams dbParams;
        #endregion

        public Sal()
        {
            // Built from the host's data source string, so creating the object fails if that
            // string cannot be read or parsed.
            dbParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
        }

        #region metodi sal

        /// <summary>
        /// soap che effettua una richiesta di un lotto secondo il protocollo NRE
        /// </summary>
        public string RichiestaLottoNRE(string codiceFiscaleMedico, string codiceRegione, string identificativoLotto, string username, string password)
        {
            // ServicePointManager settings are process-wide, so this callback and protocol mask
            // affect every HTTPS call in the process, not only this proxy. Each service method
            // sets them again before its own call.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            NreRichiestaLottoWebReference.nreRichiestaLottoPort salService = new NreRichiestaLottoWebReference.nreRichiestaLottoPort();
            // GetRegistryKey returns an empty string when the key or the value is missing, which
            // is what makes the default endpoint below take over.
            string webServiceUrl = GetRegistryKey("CyriVanAddress");

            if (string.IsNullOrEmpty(webServiceUrl))
                webServiceUrl = "https://webricette.sistemacyvinia.it/WSAvvioRicStdTSTest/WSAvvioRicStdNRE";

            salService.Url = webServiceUrl;
            // Credentials are given twice: as a NetworkCredential for the HTTP layer and through
            // the proxy's own Username/Password properties.
            NetworkCredential myNetworkCredential = new NetworkCredential(username, password);
            salService.Credentials = myNetworkCredential;
            salService.Username = username;
            salService.Password = password;

            try
            {


                NreRichiestaLottoWebReference.LottoRichiestaNRE richiesta = new NreRichiestaLottoWebReference.LottoRichiestaNRE();
                richiesta.CFMedico = codiceFiscaleMedico;
                richiesta.CodRegione = codiceRegione;
                richiesta.IdentificativoLotto = identificativoLotto;

                NreRichiestaLottoWebReference.LottoRicevutaNRE resultElements = salService.richiestaLotto(richiesta);

                // A CodEsito of "0" is the only accepted outcome; any other code turns the
                // service's Esito text into the exception message.
                if (resultElements.CodEsito != "0")
                {
                    throw new Exception(resultElements.Esito);
                }
                else
                {
                    // On success the whole receipt object is XML-serialized as it is, so the
                    // caller gets every field of LottoRicevutaNRE, not a reshaped document.
                    XmlSerializer xmlSerializer = new XmlSerializer(resultElements.GetType());
                    using (StringWriter textWriter = new StringWriter())
                    {
                        xmlSerializer.Serialize(textWriter, resultElements);
                        return textWriter.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
            finally
            {
                // XmlRequest and XmlResponse are static members filled by the SOAP trace
                // extension. They are logged in finally so the exchange is recorded whether the
                // call succeeded or threw. A null check is needed because nothing may have been
                // captured if the call failed before sending.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "TSCONSULTO", "TSCONSULTO", "RichiestaLottoNRE", false);

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "TSCONSULTO", "TSCONSULTO", "RichiestaLottoNRE", false);
            }
        }

        /// <summary>
        /// soap che restituisce lo stato sintetico degli invii
        /// </summary>
        public string StatoSinteticoInvii(
            string iniRange,
            string fineRange,
            string encPin,
            string username,
            string password)
        {

            // Same process-wide TLS setup as the batch request; it must run before the proxy opens
            // its connection.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ElencoSinteticoStatoInviiWebReference.ElencoSinteticoStatoInviiService salService = new ElencoSinteticoStatoInviiWebReference.ElencoSinteticoStatoInviiService();
            string webServiceUrl = GetRegistryKey("SalStatoInviiAddress");

            if (string.IsNullOrEmpty(webServiceUrl))
                webServiceUrl = "https://webricette.sistemacyvinia.it/AdapterSAC_Services/statoInvii-1_2-ws/ElencoSinteticoStatoInviiService";

            salService.Url = webServiceUrl;
            NetworkCredential myNetworkCredential = new NetworkCredential(username, password);
            salService.Credentials = myNetworkCredential;
            salService.Username = username;
            salService.Password = password;

            try
            {
                ElencoSinteticoStatoInviiWebReference.ElencoSinteticoStatoInviiDTO dto =
                    new ElencoSinteticoStatoInviiWebReference.ElencoSinteticoStatoInviiDTO();

                dto.dataIniRange = iniRange;
                dto.dataFineRange = fineRange;
                dto.pinCodeIn = encPin;

                ElencoSinteticoStatoInviiWebReference.ElencoSinteticoStatoInviiDTO resultElements = salService.visualizzaElencoStatoInvii(dto);

                // Only the first message is examined. A non-null but empty listaMessaggi makes the
                // index throw, and that error goes through the catch below like any other.
                if (resultElements.listaMessaggi != null &&
                    resultElements.listaMessaggi[0].codiceMessaggio == "SAC_CHIAVE_KO")
                {
                    throw new Exception("errore pin errato");
                }

                // An empty result is reported as an exception rather than as an empty XML list, so
                // callers must treat "nessuna ricetta trovata" as a normal outcome.
                if (resultElements.arrayRecordStatoInvii == null ||
                    resultElements.arrayRecordStatoInvii.Length == 0)
                {
                    throw new Exception("nessuna ricetta trovata");
                }

                List<ElencoSinteticoStatoInviiWebReference.ElencoStatoInviiRecord> RecordStatoInvii = new List<ElencoSinteticoStatoInviiWebReference.ElencoStatoInviiRecord>(resultElements.arrayRecordStatoInvii);
                // The comparison is negated, so the list is descending by the dataInvio string,
                // with protocolloSac deciding ties, also descending. For example, records (A, p1),
                // (B, p1) and (B, p2) with A < B come out as (B, p2), (B, p1), (A, p1). The
                // ordering is string comparison, not date parsing.
                RecordStatoInvii.Sort((p1, p2) =>
                {
                    int result = p1.dataInvio.CompareTo(p2.dataInvio);
                    if (result == 0)
                        result = p1.protocolloSac.CompareTo(p2.protocolloSac);
                    return -result;
                });

                // Builds root/recordItems/recordItem elements with protocolDate, protocol and
                // protocolStatus children per record; the caller parses these tag names, so
                // renaming them changes the contract.
                XmlDocument retXml = new XmlDocument();
                XmlNode root = retXml.CreateElement("root");
                XmlNode recordNodes = retXml.CreateElement("recordItems");
                foreach (ElencoSinteticoStatoInviiWebReference.ElencoStatoInviiRecord record in RecordStatoInvii)
                {
                    XmlNode recordNode = retXml.CreateElement("recordItem");
                    XmlNode dataInvioNode = retXml.CreateElement("protocolDate");
                    dataInvioNode.InnerText = record.dataInvio;
                    recordNode.AppendChild(dataInvioNode);

                    XmlNode protocolloSacNode = retXml.CreateElement("protocol");
                    protocolloSacNode.InnerText = record.protocolloSac;
                    recordNode.AppendChild(protocolloSacNode);

                    XmlNode statoInvioNode = retXml.CreateElement("protocolStatus");
                    statoInvioNode.InnerText = record.statoInvio;
                    recordNode.AppendChild(statoInvioNode);

                    recordNodes.AppendChild(recordNode);
                }

                root.AppendChild(recordNodes);
                retXml.AppendChild(root);
                log.Debug("Richiesta stato sintetico invii restituisce: " + retXml.InnerXml);
                return retXml.InnerXml;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // When the SOAP call wraps the real error, the inner exception is rethrown so the
                // caller sees the service's own failure instead of the wrapper.
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "TSCONSULTO", "TSCONSULTO", "RichiestaLottoNRE", false);

                 if (TraceExtension.TraceExtension.XmlResponse != null)
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "TSCONSULTO", "TSCONSULTO", "RichiestaLottoNRE", false);
            }
        }

        /// <summary>
        /// Works like StatoSinteticoInvii, against the detailed outcome service. Each record also
        /// carries its prescription code and its list of errors, and the same exceptions are raised
        /// for a wrong PIN or an empty result.
        /// </summary>
        public string StatoAnaliticoInvii(
            string iniRange,
            string fineRange,
            string encPin,
            string username,
            string password)
        {

            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ElencoAnaliticoEsitoRicetteService salService = new ElencoAnaliticoEsitoRicetteService();
            string webServiceUrl = GetRegistryKey("SalEsitoRicetteAddress");

            if (string.IsNullOrEmpty(webServiceUrl))
                webServiceUrl = "https://webricette.sistemacyvinia.it/AdapterSAC_Services/esitoRicette-1_2-ws/ElencoAnaliticoEsitoRicetteService";

            salService.Url = webServiceUrl;
            NetworkCredential myNetworkCredential = new NetworkCredential(username, password);
            salService.Credentials = myNetworkCredential;
            salService.Username = username;
            salService.Password = password;

            try
            {
                ElencoAnaliticoEsitoRicetteDTO dto = new ElencoAnaliticoEsitoRicetteDTO();

                dto.dataIniRange = iniRange;
                dto.dataFineRange = fineRange;
                dto.pinCodeIn = encPin;

                ElencoAnaliticoEsitoRicetteDTO resultElements = salService.visualizzaElencoStatoRicette(dto);

                // Same check as in the summary method: only the first message is tested for the
                // "SAC_CHIAVE_KO" code.
                if (resultElements.listaMessaggi != null &&
                    resultElements.listaMessaggi[0].codiceMessaggio == "SAC_CHIAVE_KO")
                {
                    throw new Exception("errore pin errato");
                }

                if (resultElements.elencoEsitoRicetteRecords == null ||
                    resultElements.elencoEsitoRicetteRecords.Length == 0)
                {
                    throw new Exception("nessuna ricetta trovata");
                }

                List<ElencoEsitoRicetteRecord> resultElementRecordStatoRicette = new List<ElencoEsitoRicetteRecord>(resultElements.elencoEsitoRicetteRecords);
                // Descending by dataAccoglienza string, then by protocolloSac, through the same
                // negated comparison as the summary sort.
                resultElementRecordStatoRicette.Sort((p1, p2) =>
                {
                    int result = p1.dataAccoglienza.CompareTo(p2.dataAccoglienza);
                    if (result == 0)
                        result = p1.protocolloSac.CompareTo(p2.protocolloSac);
                    return -result;
                });

                XmlDocument retXml = new XmlDocument();
                XmlNode root = retXml.CreateElement("root");
                XmlNode recordsItems = retXml.CreateElement("recordItems");
                foreach (ElencoEsitoRicetteRecord record in resultElementRecordStatoRicette)
                {
                    XmlNode recordItem = retXml.CreateElement("recordItem");

                    XmlNode date = retXml.CreateElement("acqDate");
                    date.InnerText = record.dataAccoglienza;
                    recordItem.AppendChild(date);

                    date = retXml.CreateElement("protocol");
                    date.InnerText = record.protocolloSac;
                    recordItem.AppendChild(date);

                    // The prescription code is written under the tag name usabiloNumber exactly as
                    // spelled here; readers of this XML depend on that spelling.
                    date = retXml.CreateElement("usabiloNumber");
                    date.InnerText = record.codRicetta;
                    recordItem.AppendChild(date);

                    XmlNode errori = retXml.CreateElement("errori");
                    // Each record gets an errori element even when it has no errors, so an empty
                    // errori element means none; a null errori array would throw here.
                    foreach (Errori errore in record.errori)
                    {
                        XmlNode erroreNode = retXml.CreateElement("err");
                        date = retXml.CreateElement("code");
                        date.InnerText = errore.codice;
                        erroreNode.AppendChild(date);

                        date = retXml.CreateElement("descrizione");
                        date.InnerText = errore.descrizione;
                        erroreNode.AppendChild(date);
                        errori.AppendChild(erroreNode);
                    }

                    recordItem.AppendChild(errori);

                    recordsItems.AppendChild(recordItem);
                }

                root.AppendChild(recordsItems);
                retXml.AppendChild(root);
                log.Debug("Richiesta stato analitico invii restituisce: " + retXml.InnerXml);
                return retXml.InnerXml;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "TSCONSULTO", "TSCONSULTO", "RichiestaLottoNRE", false);

                 if (TraceExtension.TraceExtension.XmlResponse != null)
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "TSCONSULTO", "TSCONSULTO", "RichiestaLottoNRE", false);
            }
        }
        #endregion
        #region metodi di utilità
        /// <summary>
        /// Reads a string value under a fixed subkey of HKEY_LOCAL_MACHINE, opened read-only. A
        /// missing subkey or missing value both give an empty string, never null, so callers can
        /// test with IsNullOrEmpty and fall back to their defaults.
        /// </summary>
        private string GetRegistryKey(string key)
        {
            Microsoft.Win32.RegistryKey millewinRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Dedalus\\MilleWin", false);
            if (null != millewinRegKey)
            {
                object regKeyValue = millewinRegKey.GetValue(key);
                if (regKeyValue != null)
                {
                    return regKeyValue.ToString();
                }
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the consent value from the REST service for a patient's fiscal code, or an empty
        /// string on any failure. The error message is logged as the response, so callers cannot
        /// tell a failure from an empty reply.
        /// </summary>
        public string RecuperaConsensoPrescrittori(string codiceFiscalePaziente,
            string username, string password)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            try
            {
                // The receiver and sender identifiers pick the certificate whose public key
                // encrypts the fiscal code; both come from the registry, with fallbacks when they
                // are empty.
                string idNazionaleDestinatario = GetRegistryKey("CyriVanConsensoIdReceiver");
                if (string.IsNullOrEmpty(idNazionaleDestinatario))
                    idNazionaleDestinatario = "AGNZ_LIG";

                string fromSinfonia = GetRegistryKey("CyriVanConsensoIdSender");
                if (string.IsNullOrEmpty(fromSinfonia))
                    fromSinfonia = "";


                var certificate = ManagerProxy
                    .getInstance()
                    .CertManager
                    .getResourceForNation(idNazionaleDestinatario, fromSinfonia);
                
                // The fiscal code is replaced by its RSA-encrypted Base64 form, so the plain code
                // never goes into the request. The cast requires the certificate's key to be an
                // RSACryptoServiceProvider, otherwise an InvalidCastException ends in the catch.
                codiceFiscalePaziente = MilleUtils.EncryptBase64((System.Security.Cryptography.RSACryptoServiceProvider)certificate.PublicKey.Key, codiceFiscalePaziente);

                string consensusServiceUrl = GetRegistryKey("CyriVanConsensoAddress");
                if (string.IsNullOrEmpty(consensusServiceUrl))
                {
                    consensusServiceUrl = "https://consenso-test.azurewebsites.net/api/";
                }

                IO.Swagger.Api.GestioneConsensoApi api = new IO.Swagger.Api.GestioneConsensoApi(consensusServiceUrl);

                api.Configuration.Username = username;
                api.Configuration.Password = password;

                IO.Swagger.Model.VisualizzaConsenso visualizzaConsensoMessage = new IO.Swagger.Model.VisualizzaConsenso(codiceFiscalePaziente);

                // The logged request holds the encrypted fiscal code, because the message was
                // built after encryption.
                ManagerProxy.getInstance().DebugLogManager.LogRequest(visualizzaConsensoMessage.ToJson(), "IT", "", "GetConsent", false);

                IO.Swagger.Model.Consenso response = api.GetConsent(visualizzaConsensoMessage);

                ManagerProxy.getInstance().DebugLogManager.LogResponse(
                    response != null ? response.ToJson() : null,
                     "IT", "", "GetConsent", false);

                // A null response is logged as null, then dereferenced here; the resulting
                // exception is caught below and the method returns an empty string.
                return response._Consenso;
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugLogManager.LogResponse(
                    ex.Message,
                     "IT", "", "GetConsent", false);

                return string.Empty;
            }
        }


        /// <summary>
        /// Host callback from INorvatecNotification. Only payloads whose raw text contains
        /// "CodiceRegionaleRicetta" are handled, and all other events return an empty string. A
        /// null datiXml throws here.
        /// </summary>
        public string Notification(string evento, string datiXml, string custom)
        {
            if (datiXml.Contains("CodiceRegionaleRicetta"))
            {
                return ConsensusNotification(datiXml);
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Reads a payload whose root is API. CodiceRegionaleRicetta, Contatore and IdPaziente are
        /// hex-encoded text and IdPazienteRicetta is Base64 UTF-8. Any missing node makes
        /// SelectSingleNode return null and the method throw.
        /// </summary>
        private String ConsensusNotification(string datiXml)
        {
            XmlDocument datiServizioAccessorio = new XmlDocument();
            datiServizioAccessorio.LoadXml(datiXml);
            string codRicetta = ConvertHexToString(datiServizioAccessorio.SelectSingleNode("API/CodiceRegionaleRicetta").InnerText);
            string contatore = ConvertHexToString(datiServizioAccessorio.SelectSingleNode("API/Contatore").InnerText);

            string idPazInMw = ConvertHexToString(datiServizioAccessorio.SelectSingleNode("API/IdPaziente").InnerText);
            string tipoPaziente = datiServizioAccessorio.SelectSingleNode("API/TipoPaziente").InnerText;
            string dataElaborazione = datiServizioAccessorio.SelectSingleNode("API/DataElaborazione").InnerText;

            string idPazRicetta = Encoding.UTF8.GetString(Convert.FromBase64String(datiServizioAccessorio.SelectSingleNode("API/IdPazienteRicetta").InnerText));

            // The patient is loaded through the adapter using the decoded practice ID: the consent is
            // asked for its fiscal code, with the SAL credentials of its doctor.
            IPatientAdapter<IPaziente> pazienteInMwAdapter = new PazienteAdapter(dbParams);
            IPaziente paziente = pazienteInMwAdapter.GetPatientFromId(idPazInMw);
            // Credentials are looked up for the patient's titular doctor, so the consent request
            // runs under that doctor's account rather than the caller's.
            Credenziali credenziali = EncryptedCredentialsWrapper.GetCredenziali("CYRIVAN", false, paziente.IDTitolare.IdStr, out _);

            // Despite the variable name, this holds the consent value returned by the service, or
            // an empty string when the call failed.
            string codiceFiscalePaziente = RecuperaConsensoPrescrittori(paziente.CodiceFiscale, credenziali.Username, credenziali.Password);

            // Only the two recognised consent values lead to a database write; an empty string or
            // any other reply is returned unchanged without storing anything.
            if (codiceFiscalePaziente == "Note presenti" || codiceFiscalePaziente == "NO_NOTES")
            {
                Dictionary<string, string> dictValue = new Dictionary<string, string>();
                getIdPazienteByCodRicetta(codRicetta, dictValue);

                // If the lookup found no row, DefaultIfEmpty supplies a pair with an empty value,
                // so oldIdPaziente becomes "" instead of the lookup throwing.
                string oldIdPaziente = dictValue.DefaultIfEmpty(new KeyValuePair<string, string>("ID_PAZIENTE", "")).FirstOrDefault(c => c.Key == "ID_PAZIENTE").Value;
                if (codiceFiscalePaziente != "ERROR" && codiceFiscalePaziente != oldIdPaziente)
                {
                    // "NO_NOTES" is stored as "1" and "Note presenti" as "0", keyed by patient,
                    // prescription code and counter.
                    UpdateConsensiRicetteEspSacNota(idPazInMw, codRicetta, contatore, codiceFiscalePaziente.Equals("NO_NOTES") ? "1" : "0");
                }
            }
            return codiceFiscalePaziente;
        }

        /// <summary>
        /// Turns each pair of hex digits into one character. For example, "4142" gives 0x41 = 65 =
        /// 'A' and 0x42 = 66 = 'B', so the result is "AB". The input must have even length: an odd
        /// final digit makes Substring(0, 2) throw, and an empty input returns an empty string.
        /// </summary>
        public static string ConvertHexToString(string HexValue)
        {
            string StrValue = "";
            while (HexValue.Length > 0)
            {
                StrValue += System.Convert.ToChar(System.Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
                HexValue = HexValue.Substring(2, HexValue.Length - 2);
            }
            return StrValue;
        }

        /// <summary>
        /// Inserts or updates the consent for one patient, prescription and counter. The same
        /// command and its four parameters are reused for the select and then the insert or update,
        /// so the parameters must be added before the first query.
        /// </summary>
        private void UpdateConsensiRicetteEspSacNota(string idPaziente, string codRicetta,string contatore,string consenso)
        {
            using (DbConnection conn = GetSqlConnection(dbParams.ConnectionString()))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    AddParameter(cmd, "idPaziente", idPaziente);
                    AddParameter(cmd, "codRicetta", codRicetta);
                    AddParameter(cmd, "contatore", contatore);
                    AddParameter(cmd, "consenso", consenso);

                    cmd.CommandText = "SELECT * FROM MW_RIC_SAC_CONSENSO_NOTE WHERE ID_PAZIENTE = @idPaziente " +
                        "AND ID_RICETTA_SAC = @codRicetta AND CONTATORE = @contatore";
                    // ExecuteScalar returns null when the select finds no row, which selects the
                    // insert branch; an existing row is updated in place.
                    if (cmd.ExecuteScalar() == null)
                    {
                        /*preparo query per salvare il consenso da passare al sac per la ricetta*/
                        cmd.CommandText = "INSERT INTO MW_RIC_SAC_CONSENSO_NOTE(ID_RICETTA_SAC, CONTATORE, ID_PAZIENTE, CONSENSO) VALUES(@codRicetta, @contatore, @idPaziente, @consenso)";
                        cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        cmd.CommandText = "UPDATE MW_RIC_SAC_CONSENSO_NOTE SET CONSENSO=@consenso WHERE ID_PAZIENTE = @idPaziente"
                            + " AND ID_RICETTA_SAC = @codRicetta AND CONTATORE = @contatore";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// A null value becomes DBNull.Value, because a null parameter value is not accepted as SQL
        /// NULL by ADO.NET providers.
        /// </summary>
        private static void AddParameter(DbCommand cmd, string name, object value)
        {
            DbParameter par = cmd.CreateParameter();
            par.ParameterName = name;
            par.Value = value ?? (object)DBNull.Value;
            cmd.Parameters.Add(par);
        }

        /// <summary>
        /// Reads id_paziente for the prescription code passed in as idPaziente and stores it under
        /// "ID_PAZIENTE". If several rows match, the last one read wins; with no rows the
        /// dictionary is left unchanged.
        /// </summary>
        private void getIdPazienteByCodRicetta(string idPaziente, Dictionary<string, string> dictValue)
        {
            using (MilleDbStorage mdb = new MilleDbStorage(dbParams))
            {
                var providerEnum = mdb.ProviderFactory;
                using (DbConnection conn = GetSqlConnection(dbParams.ConnectionString()))
                {
                    conn.Open();
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "select id_paziente from mw_rx_testa where RICETTA_SAC = @codRicetta";
                        AddParameter(cmd, "codRicetta", idPaziente);
                        using (DbDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                dictValue["ID_PAZIENTE"] = dr[0].ToString();
                            }
                        }
                    }
                }
            }
        }

        private DbConnection GetSqlConnection(string connectionString)
        {
            DbConnection connection;
            DbProviderFactory dbProviderFactory;
            // The provider is the host database's. The caller opens the connection and disposes it.
            dbProviderFactory = new MilleDbStorage(dbParams).ProviderFactory;
            connection = dbProviderFactory.CreateConnection();
            // The returned connection is not yet open; callers open it and dispose it inside a
            // using block.
            connection.ConnectionString = connectionString;
            return connection;
        }

        #endregion
    }
}
