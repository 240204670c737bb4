/*
 * Exposes to COM hosts a facade over a regional health-service session. Login builds the session
 * that the patient-list, exemption, prescription and health-record queries use, and those queries
 * throw until it exists. Service results are serialised to XML strings and stripped of their
 * default namespace; patient lists are also passed through stylesheets. Privacy agreements are
 * read from the remote service, converted between the remote "true"/"false"/"none" form and the
 * host "1"/"0"/"" form, and mirrored into the local autorizzazioni table with SQL built as text.
 * Vaccination events are sent, updated or cancelled remotely, and a per-patient JSON list saved as
 * an attachment records each remote id, a change fingerprint and the last error. Notification
 * routes host events to the consent and vaccine logic, and a separate path converts a vaccination
 * workbook to XML.
 */
using Beans;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Logger;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleExtractor;
using Elvetia.Log;
using Elvetia.NORVATEC.Contract;
using Newtonsoft.Json;
using PridaLix.ServiceConnector.AAGCServiceNew;
using PridaLix.ServiceConnector.CVPServiceDemat;
using PridaLix.ServiceConnector;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Utility;
using Elvetia.Security;
using Calsavio.BELVATO;

namespace PridaLix
{
    /// <summary>
    /// Registered for COM under the ProgId "PridaLixCom". With ClassInterfaceType.None no class
    /// interface is generated, so COM clients reach the object through IPridaLix as its default
    /// interface, or through the other interface it implements.
    /// </summary>
    [ComVisible(true)]
    [ProgId("PridaLixCom")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPridaLix))]
    public class PridaLixCom : IPridaLix, INorvatecNotification
    {
        #region Fields
        /// <summary>
        /// Service session built by Login, or by GetConsensiPrivacy when still null. The query
        /// methods with the null guard throw ArgumentNullException until it exists. The FSE and
        /// vaccination methods use it without that guard.
        /// </summary>
        private Main sist;
        /// <summary>
        /// Static, so one logger reference is shared by all instances. It is assigned in Login, and
        /// each Login writes the same named logger into it.
        /// </summary>
        private static ILog logger;
        /// <summary>
        /// Computed once per instance, at construction, from the host's DSN connection string.
        /// Every database helper and adapter below reuses these parameters.
        /// </summary>
        private DBConnectionParams _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
        /// <summary>
        /// C1 to C3 hold the agreement values last fetched by GetConsensiPrivacy, in the remote
        /// form ("true", "false", "none" or null). GetConsenso reads them, so it reflects the most
        /// recent GetConsensiPrivacy call. Before any such call they are null, and GetConsenso then
        /// returns an empty string.
        /// </summary>
        private string C1 { get; set; }
        private string C2 { get; set; }
        private string C3 { get; set; }
        #endregion

        #region PublicMethods
        /// <summary>
        /// Effettua il login sul nodo PridaLix
        /// </summary>
        /// <param name="codiceFiscaleMedico">Codice Fiscale</param>
        /// <param name="codiceRegionaleMedico">Codice Regionale</param>
        /// <param name="codiceAsl">Codice Asl</param>
        /// <returns></returns>
        public bool Login(string codiceFiscaleMedico, string codiceRegionaleMedico, string codiceAsl)
        {
            // Any failure is logged and rethrown unchanged, so the COM caller sees the original
            // exception.
            try
            {
                // The log configuration is read from logCfg\PridaLixLogConfig.xml under the
                // application base directory. The file is registered before the logger is fetched,
                // so later Debug and Error calls use that configuration.
                string configFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "PridaLixLogConfig.xml");
                LoggerManager.AddToLogger("PridaLixCom", new FileInfo(configFile));
                logger = LogManager.GetLogger("PridaLixCom", typeof(PridaLixCom));
                // Each Login replaces the session, so calling it again starts from a fresh Main
                // and does not reuse the previous one.
                sist = new Main();
                logger.Debug("Login (Pre): " + codiceFiscaleMedico + " - " + codiceRegionaleMedico);
                //Se il dll è stato lanciato nel caso del post con allegati o del sistConnector non devo mostrare le maschre iniziali
                //(Es: Maschra di Welcome o mascher del consenso) PRIDALIX-261
                SistHelper.NotificaEvento("SIST_LOGIN", codiceFiscaleMedico + "|" + codiceRegionaleMedico + "|" + codiceAsl, "", 90000);
                // The initialisation result esito is only written to the debug log. The method
                // returns true whenever no exception escapes, so a false esito is visible only in
                // that log.
                bool esito = sist.InizializzaPridaLix(codiceFiscaleMedico, codiceRegionaleMedico, codiceAsl, false, null, null, true);
                // Sends the same pipe-joined triple as the earlier notification, for example
                // "A|B|C" for fiscal, regional and ASL code, once initialisation has completed.
                global::Utility.NorvatecNotificationHelper.NotificaEvento("DICTIONARY_ADD", "SIST_LOGIN", codiceFiscaleMedico + "|" + codiceRegionaleMedico + "|" + codiceAsl, 10000);
                logger.Debug("Login (Post): " + esito);
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Firma Digitale
        /// </summary>
        /// <param name="pathDocumento"></param>
        /// <param name="serialNumberCertFirma"></param>
        /// <param name="pinSmartCard"></param>
        public void Firma(string pathDocumento, string serialNumberCertFirma = null, string pinSmartCard = null)
        {
            //Non serve implementarlo
        }

        /// <summary>
        /// Recupera la lista degli assistiti di un medico
        /// </summary>
        /// <param name="dataRiferimento">Data rifermento</param>
        /// <returns>Lista degli assistiti</returns>
        public string GetListaAssistitiMedico(string dataRiferimento)
        {
            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }

            // An empty string means no forced answer. The live service is called only when ris is
            // still null or empty after the test hook.
            string ris = "";
            //solo per fini di testing
            if ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "TELBELIA_forced_response") == "yes")
            {
                ris = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("TELBELIA", "", true, 2);
            }
            if (string.IsNullOrEmpty(ris))
            {
                // A null list leaves ris null. The ?. skips the Replace, and the null is handed
                // unchanged to the stylesheet chain.
                var listaAssistiti = sist.Servizi.New_GetListaAssistitiMedico(dataRiferimento);
                // The default namespace declaration written by the serializer is removed as text,
                // so the XML handed on carries no default namespace.
                ris = listaAssistiti == null ? null : Utility.ToXml(listaAssistiti)?.Replace("xmlns=\"www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/\"", "");
            }
            // The second transform runs on the output of the first, and the string returned is the
            // output of the second stylesheet. Keep this order when changing either file name.
            ris = DaoTools.XsltTransform(ris, "TODO_TELBELIA_SAAAC_to_SAIA.xsl", false);
            ris = DaoTools.XsltTransform(ris, "TODO_TELBELIA_SAIA_to_MW_new.xsl", false);
            return ris;
        }

        /// <summary>
        /// Recupera la lista degli assistibili
        /// </summary>
        /// <param name="codiceFiscale">Codice Fiscale</param>
        /// <param name="codSanitario">Codice sanitario</param>
        /// <param name="nome">Nome</param>
        /// <param name="cognome">Cognome</param>
        /// <param name="dataNascita">Data di nascita</param>
        /// <returns></returns>
        public string GetAssistibili(string codiceFiscale, string codSanitario, string nome, string cognome, string dataNascita)
        {
            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }

            // Serialises the service result directly, with no null check as in
            // GetListaAssistitiMedico, then strips the default namespace declaration as text.
            return Utility.ToXml(sist.Servizi.GetAssistibili(codiceFiscale, codSanitario, nome, cognome, dataNascita)).Replace("xmlns=\"www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/\"", "");
        }

        /// <summary>
        /// <para>Recupera la lista degli esenti del medico, 
        /// assistiti compresi nell'elenco trasmesso all'anagrafe 
        /// sanitaria unica (AAGC) in relazione alla data indicata.</para>
        /// <para>1. La lista viene restituita se il medico è attivo in almeno una mutua.</para>
        /// <para>2. La lista contiene una sola volta il medesimo assistito e le sue esenzioni.</para>
        /// </summary>
        /// <returns>Lista degli Esenti</returns>
        public string GetListaEsenti(string par)
        {
            if (sist == null)
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            // Cache from exemption code to its transcoded value. Each distinct code is transcoded
            // once, even when many patients share it.
            Dictionary<string, string> esenzioni = new Dictionary<string, string>();
            // Fetched outside the try, so a service exception reaches the caller. Errors during
            // the code rewriting below are only shown in a message box.
            List<assistitoEsente> listaEsenti = sist.Servizi.New_GetListaEsenti();
            // If listaEsenti is null, the foreach throws at once. The catch shows the message and
            // execution continues, and the method returns an empty string because the later null
            // check skips serialisation.
            try
            {
                foreach (assistitoEsente assistitoEsente in listaEsenti)
                {
                    // Patients without exemption groups are left untouched.
                    if (assistitoEsente.elencoGruppi != null)
                    {
                        foreach (gruppoListaEsenti item in assistitoEsente.elencoGruppi)
                        {
                            foreach (esenzioneListaEsenti item1 in item.elencoEsenzioni)
                            {
                                var key = item1.codice;
                                string value = string.Empty;
                                if (!esenzioni.ContainsKey(key))
                                {
                                    // Only a cache miss calls the transcoder. The result is cached
                                    // even when empty, so the same code is not looked up again.
                                    value = Millewin.codice_esenzione_libretto_to_mw(key, "160");
                                    esenzioni.Add(key, value);
                                }
                                else
                                {
                                    value = esenzioni[key];
                                }
                                // Each code is rewritten in place to "code|prefix", where prefix
                                // is the transcoded value cut at its first '|'. Example: code 048
                                // transcoded to "AB|text" becomes "048|AB", and an empty
                                // transcoding gives "048|". A non-empty value without '|' makes
                                // Substring throw. That ends the loop through the catch and leaves
                                // the later codes unchanged.
                                if (!string.IsNullOrEmpty(value))
                                {
                                    value = value.Substring(0, value.IndexOf('|'));
                                }
                                item1.codice = item1.codice + "|" + value;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The message box blocks the calling thread until it is dismissed. Codes rewritten
                // before the failure stay rewritten.
                MessageBox.Show(ex.Message);
            }

            string sr = string.Empty;

            if (listaEsenti != null)
            {
                // The list is serialised after the in-place rewriting, so the XML carries the
                // "code|prefix" values.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(Utility.ToXml(listaEsenti));
                // The XML declaration node is removed so that InnerXml can be returned without a
                // prolog.
                foreach (XmlNode node in xmlDoc)
                {
                    if (node.NodeType == XmlNodeType.XmlDeclaration)
                        xmlDoc.RemoveChild(node);
                }
                // Reloading through StripDocumentNamespace removes every xmlns attribute. As a
                // result, the cfmmg element created without a namespace shares the empty namespace
                // with the existing elements.
                xmlDoc = StripDocumentNamespace(xmlDoc);
                var cf = xmlDoc.CreateElement("cfmmg");
                // The operator's fiscal code becomes the last child of the root, so consumers
                // receive it together with the list.
                cf.InnerText = Main.CodiceFiscaleOperatore;
                xmlDoc.DocumentElement.AppendChild(cf);
                sr = xmlDoc.InnerXml;
            }
            // For a non-null list the Replace finds nothing after the stripping. For a null list
            // sr stays empty and an empty string is returned.
            return sr.Replace("xmlns=\"www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/\"", "");
        }
        /// <summary>
        /// Serialises the document, deletes with a case-insensitive regex every xmlns or
        /// xmlns:prefix attribute whose value is in double quotes, and parses the result into a new
        /// document. Example: &lt;a xmlns="u" xmlns:x="v"&gt; becomes &lt;a  &gt;. The document
        /// passed in is not modified.
        /// </summary>
        private XmlDocument StripDocumentNamespace(XmlDocument oldDom)
        {
            var newDom = new XmlDocument();
            newDom.LoadXml(Regex.Replace(oldDom.OuterXml, @"(xmlns:?[^=]*=[""][^""]*[""])", "", RegexOptions.IgnoreCase | RegexOptions.Multiline));
            return newDom;
        }

        /// <summary>
        /// <para>Restituisce l'insieme degli attributi ammnistrativi e sanitari 
        /// dell'assistibile indicato rilevabili dall'anagrafe sanitaria unica (AAGC)</para>
        /// <para>La lista viene restituita se il medico è attivo in almeno una mutua.</para>
        /// </summary>
        /// <param name="dataRiferimento">Data rifermento</param>
        /// <param name="codiceAssistito">Codice Assistico</param>
        /// <returns>Lista degli assistiti in anagrafe</returns>
        public string GetAssistibileInAnagrafe(string dataRiferimento, string codiceAssistito)
        {
            // Same Login guard as the other queries: the session must exist before any service
            // call.
            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }

            // Fetched before the try, so a service fault for the patient record always propagates.
            // Only the exemptions call below tolerates the E000004 fault.
            assistibileGetAssistibileInAnagrafe assistibile = sist.Servizi.New_GetAssistibileInAnagrafe(dataRiferimento, codiceAssistito);
            esenzioniAttiveResponse EsenzioniAttive = null;
            string stringXMLAssistibile;
            string strConsensoPrivacy = string.Empty;
            string strConsensoForm = string.Empty;
            try
            {
                // Same in-place "code|prefix" rewriting as GetListaEsenti, but with no cache, and
                // empty codes are skipped.
                EsenzioniAttive = sist.Servizi.GetEsenzioni(codiceAssistito);
                foreach (var item in EsenzioniAttive.elencoGruppi)
                {
                    foreach (var item1 in item.elencoEsenzioni)
                    {
                        if (!string.IsNullOrEmpty(item1.codice))
                        {
                            string value = Millewin.codice_esenzione_libretto_to_mw(item1.codice, "160");
                            if (!string.IsNullOrEmpty(value))
                            {
                                value = value.Substring(0, value.IndexOf('|'));
                            }
                            item1.codice = item1.codice + "|" + value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A FaultException whose code name is E000004 leaves EsenzioniAttive null, and the
                // exemption XML is omitted from the result. Any other exception is rethrown to the
                // caller.
                if (ex is System.ServiceModel.FaultException && ((System.ServiceModel.FaultException)ex).Code.Name == "E000004")
                {
                    EsenzioniAttive = null;
                }
                else
                {
                    throw ex;
                }
            }
            XmlDocument xmlDoc = new XmlDocument();
            // The patient XML, without its declaration, becomes the first child of the returned
            // <Assistito> wrapper.
            xmlDoc.LoadXml(Utility.ToXml(assistibile));
            foreach (XmlNode node in xmlDoc)
            {
                if (node.NodeType == XmlNodeType.XmlDeclaration)
                    xmlDoc.RemoveChild(node);
            }
            stringXMLAssistibile = string.Empty;
            // The exemptions are appended right after the patient XML. When the exemptions call
            // failed with E000004, this part stays empty.
            if (EsenzioniAttive != null)
            {
                XmlDocument xmlDoc1 = new XmlDocument();
                xmlDoc1.LoadXml(Utility.ToXml(EsenzioniAttive));
                foreach (XmlNode node in xmlDoc1)
                {
                    if (node.NodeType == XmlNodeType.XmlDeclaration)
                        xmlDoc1.RemoveChild(node);
                }
                stringXMLAssistibile = xmlDoc1.InnerXml;
            }

            //Ver 20.2.64 PRIDALIX-257 FSE E CONSENSI
            try
            {

                // Both agreement elements are always emitted and, with the assignments shown,
                // always empty:
                // <ReadingAgreement></ReadingAgreement><WritingAgreement></WritingAgreement>.
                strConsensoPrivacy = "";
                strConsensoPrivacy = "<ReadingAgreement>" + strConsensoPrivacy + "</ReadingAgreement>";
                strConsensoForm = "";
                strConsensoForm = "<WritingAgreement>" + strConsensoForm + "</WritingAgreement>";
            }
            catch (Exception)
            {

            }
            //PRIDALIX-257 FSE E CONSENSI
            return ("<Assistito>" + xmlDoc.InnerXml + stringXMLAssistibile + strConsensoPrivacy + strConsensoForm + "</Assistito>").Replace("xmlns=\"www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/\"", "");
        }


        /// <summary>
        /// Richiede la verifica di applicabilità da attribuire ad una prescrizione
        /// </summary>
        /// <param name="tipologia">Tipologia di prescrizione</param>
        /// <param name="dataPrescrizione">Data prescrizione</param>
        /// <param name="codiceIdentificativoAssistito">Codice identificativo assistito</param>
        /// <param name="assistitoCodSanitarioAssFuoriAnag"></param>
        /// <param name="assistitoCodNazionaleAslResidenza"></param>
        /// <param name="assistitoCognome"></param>
        /// <param name="assistitoDataNascita"></param>
        /// <param name="assistitoNome"></param>
        /// <param name="assistitoNomeComuneResidenza"></param>
        /// <param name="assistitoSesso"></param>
        /// <param name="codEsenzione"></param>
        /// <param name="prescrizioneCiclica"></param>
        /// <param name="prestazioni"></param>
        /// <param name="codiceMedicoPrescrittore"></param>
        /// <param name="identificativoRicetta"></param>
        /// <param name="iup"></param>
        /// <param name="codiceMedicoSostituito"></param>
        /// <param name="annotazione"></param>
        /// <param name="codBranca"></param>
        /// <param name="relazioneRicovero"></param>
        /// <param name="richiestaRicovero"></param>
        /// <returns></returns>
        public string ChkPrescrizione(
            enTipologiaPrescrizione tipologia,
            string dataPrescrizione,
            string codiceIdentificativoAssistito,
            string codEsenzione,
            bool prescrizioneCiclica,
            string codiceMedicoPrescrittore,
            string identificativoRicetta = null,
            string iup = null,
            string codiceMedicoSostituito = null,
            string annotazione = null,
            string codBranca = null,
            string relazioneRicovero = null,
            string richiestaRicovero = null,
            string assistitoCodNazionaleAslResidenza = null,
            string assistitoCognome = null,
            string assistitoNome = null,
            string assistitoDataNascita = null,
            string assistitoNomeComuneResidenza = null,
            string assistitoSesso = null,
            string assistitoCodSanitarioAssFuoriAnag = null,
            string prestazioni = null)
        {
            // Same Login guard: the check request goes through the session's services.
            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }

            // Patient identity for the check is codiceIdentificativoAssistito plus optional
            // demographic fields, passed as given. Optional parameters left null stay null in the
            // request.
            PridaLix.ServiceConnector.CVPServiceDemat.assistitoPrescrizione assistitoDaRiceverePerCheckPrescrizione = new assistitoPrescrizione();
            assistitoDaRiceverePerCheckPrescrizione.codIdentificativoAssistito = codiceIdentificativoAssistito;
            assistitoDaRiceverePerCheckPrescrizione.codSanitarioAssFAnag = assistitoCodSanitarioAssFuoriAnag;
            assistitoDaRiceverePerCheckPrescrizione.codNazionaleAslResidenza = assistitoCodNazionaleAslResidenza;
            assistitoDaRiceverePerCheckPrescrizione.cognome = assistitoCognome;
            assistitoDaRiceverePerCheckPrescrizione.dataNascita = assistitoDataNascita;
            assistitoDaRiceverePerCheckPrescrizione.nome = assistitoNome;
            assistitoDaRiceverePerCheckPrescrizione.nomeComuneResidenza = assistitoNomeComuneResidenza;
            assistitoDaRiceverePerCheckPrescrizione.sesso = assistitoSesso;
            List<prestazionePrescritta> prestazioniPrescritte = new List<prestazionePrescritta>();
            // Services are sent only when the prescription type is not noPriorita and an XML list
            // is supplied. Otherwise an empty array goes to the service.
            if (tipologia != enTipologiaPrescrizione.noPriorita && prestazioni != null)
            {
                int contaPrestazioni = 0;
                // prestazioni is parsed into a DataSet, and each row of the PRESTAZIONE table
                // becomes one prestazionePrescritta. The CODPRESTAZIONE, NOTA, NOTACUF and
                // QUANTITA columns must exist or the indexer throws, and a DBNull value becomes an
                // empty string. A missing PRESTAZIONE table returns null from Tables and causes a
                // NullReferenceException.
                foreach (DataRow row in Utility.XlmToDataset(prestazioni).Tables["PRESTAZIONE"].Rows)
                {
                    PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta nuovaPrestazione = new PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta();
                    nuovaPrestazione.codPrestazione = row["CODPRESTAZIONE"].ToString();
                    nuovaPrestazione.nota = row["NOTA"].ToString();
                    nuovaPrestazione.notaCUF = row["NOTACUF"].ToString();
                    nuovaPrestazione.quantitaPrescritta = row["QUANTITA"].ToString();
                    prestazioniPrescritte.Add(nuovaPrestazione);
                    contaPrestazioni++;
                }
            }
            // The service takes its arguments in another order than this method: assistito first,
            // then type, date, prescriber, cyclic flag, exemption and the services array, followed
            // by the optional fields. Keep this mapping when adding parameters.
            return sist.Servizi.ChkPrescrizione(assistitoDaRiceverePerCheckPrescrizione,
                tipologia,
                dataPrescrizione,
                codiceMedicoPrescrittore,
                prescrizioneCiclica,
                codEsenzione,
                prestazioniPrescritte.ToArray(),
                identificativoRicetta,
                iup,
                codiceMedicoSostituito,
                annotazione,
                codBranca,
                relazioneRicovero,
                richiestaRicovero);
        }

        /// <summary>
        /// Metodo che restituisce la lista delle revoche
        /// </summary>
        /// <param name="dataInizioPeriodo">Data inizio periodo</param>
        /// <param name="dataFinePeriodo">Data fine periodo</param>
        /// <returns>Restituisce la lista delle revoche</returns>
        public string GetListaScelteRevoche(string dataInizioPeriodo, string dataFinePeriodo)
        {
            // Same Login guard before reading choices and revocations in the period.
            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }

            // Same pattern as GetAssistibili: serialise, then strip the default namespace
            // declaration as text.
            return Utility.ToXml(sist.Servizi.GetListaScelteRevoche(dataInizioPeriodo, dataFinePeriodo)).Replace("xmlns=\"www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/\"", "");
        }

        /// <summary>
        /// Metodo non implementato per FSE Telbelia
        /// </summary>
        /// <param name="documento"></param>
        /// <param name="codiceFiscaleAssistito"></param>
        /// <param name="codiceFiscaleMedico"></param>
        /// <param name="codiceLoincDocumento"></param>
        /// <param name="oscuramento"></param>
        /// <param name="tutela"></param>
        /// <returns></returns>
        public string InvioPatientSummary(string documento, string codiceFiscaleAssistito, string codiceFiscaleMedico, string codiceLoincDocumento, bool oscuramento, bool tutela)
        {
            // Always returns an empty string, whatever is passed.
            return string.Empty;
        }

        /// <summary>
        /// Metodo che ritorna l'annullamento della prescrizione
        /// </summary>
        /// <param name="iup"></param>
        /// <returns></returns>
        public string SetAnnullaPrescrizione(string iup)
        {
            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }
            // A whitespace-only IUP is rejected like null, before any service call.
            if (string.IsNullOrWhiteSpace(iup))
            {
                throw new ArgumentNullException("iup");
            }
            try
            {
                // bool.ToString gives "True" or "False" with a capital letter. Any exception is
                // reported by returning its message, so callers must tell these three kinds of
                // string apart.
                bool annullaPrescrizione = sist.Servizi.New_SetAnnullaPrescrizione(iup);
                return annullaPrescrizione.ToString();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Metodo che ritorna le prescrizioni identificate dell'assistito
        /// </summary>
        /// <param name="codiceFiscaleAssistito"></param>
        /// <param name="dataDa"></param>
        /// <param name="dataA"></param>
        /// <returns></returns>
        public string GetPrescrizioniIdentificate(string codiceFiscaleAssistito, string dataDa, string dataA)
        {
            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }

            try
            {
                // dataDa is converted with Convert.ToDateTime under the current culture. An
                // unparsable value throws FormatException, and the catch turns it into the
                // returned message.
                return Utility.ToXml(sist.Servizi.getPrescrizioniIdentificate(codiceFiscaleAssistito, Convert.ToDateTime(dataDa), DateTime.Now));
            }
            catch (Exception ex)
            {
                // Only a FaultException whose code name is E000004 becomes the empty array
                // element. Every other failure, other faults included, returns the exception text.
                if (ex is System.ServiceModel.FaultException)
                {
                    System.ServiceModel.FaultException af = ((System.ServiceModel.FaultException)ex);
                    if (af.Code != null && !string.IsNullOrEmpty(af.Code.Name) && af.Code.Name == "E000004")
                    {
                        return "<ArrayOfDatiParzialiPrescrizione></ArrayOfDatiParzialiPrescrizione>";
                    }
                }
                return ex.Message;
            }


        }

        /// <summary>
        /// Metodo che ritorna i dettagli di una prescrizione identificata
        /// </summary>
        /// <param name="codiceFiscaleAssistito">Codice Fiscale dell'assistito</param>
        /// <param name="iup"></param>
        /// <returns>Ritorna i dettagli della prescrizione</returns>
        public string GetPrescrizioneIdentificata(string codiceFiscaleAssistito, string iup)
        {
            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }

            try
            {
                string datiAggiuntivi = string.Empty;
                // Returns the service's return value. GetStatoPrescrizione makes the same call and
                // returns the out parameter instead.
                return sist.Servizi.getPrescrizioneIdentificata(codiceFiscaleAssistito, iup, out datiAggiuntivi);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// RemoveInvalidXmlChars
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string RemoveInvalidXmlChars(string text)
        {
            return new string(text.Where(ch => XmlConvert.IsXmlChar(ch)).ToArray());
        }

        /// <summary>
        /// <para>Metodo che ritorna lo stato della prescrizione</para>
        /// </summary>
        /// <param name="codiceFiscaleAssistito">Codice Fiscale Assistito</param>
        /// <param name="iup">Iup</param>
        /// <returns>Ritorna lo stato della prescrizione</returns>
        //PRIDALIX-266 METODI GETSTATO
        public string GetStatoPrescrizione(string codiceFiscaleAssistito, string iup)
        {
            // datiAggiuntivi is filled through the out parameter, and the service's own return
            // value is discarded.
            string datiAggiuntivi = string.Empty;

            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }
            try
            {
                sist.Servizi.getPrescrizioneIdentificata(codiceFiscaleAssistito, iup, out datiAggiuntivi);
                return datiAggiuntivi;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Metodo che ritorna lo stato della prescrizione non a carico del SSN
        /// </summary>
        /// <param name="codiceFiscaleAssistito"></param>
        /// <param name="nrbe"></param>
        /// <returns></returns>
        public string GetStatoPrescrizioneNSSN(string codiceFiscaleAssistito, string nrbe)
        {
            string datiAggiuntivi = string.Empty;

            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }
            try
            {
                // Same shape as GetStatoPrescrizione, but the lookup is keyed by nrbe through the
                // NSSN variant of the call.
                sist.Servizi.getPrescrizioneIdentificataNSSN(codiceFiscaleAssistito, nrbe, out datiAggiuntivi);

                return datiAggiuntivi;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// <para>Metodo non implementato</para>
        /// </summary>
        /// <returns></returns>
        public string GetNreRichiestaLotto()
        {
            // Only checks that Login ran; the result is always an empty string.
            if (sist == null)
            {
                throw new ArgumentNullException("sist", "Prima di invocare i servizi è necessario richiamare il metodo Login.");
            }

            return string.Empty;
        }

        #endregion

        #region FSE

        /// <summary>
        /// Imposta i consensi per il paziente
        /// </summary>
        /// <param name="codiceFiscaleAssistito"></param>
        /// <param name="codiceTutore"></param>
        /// <param name="alimentazione"></param>
        /// <param name="consultazione"></param>
        /// <param name="pregresso"></param>
        /// <param name="tipoPersonaRiferimento"></param>
        /// <returns></returns>
        public string ImpostaConsensiPrivacy(string codiceFiscaleAssistito, string codiceTutore, string alimentazione, string consultazione, string pregresso, string tipoPersonaRiferimento)
        {
            // The current remote agreements are read first, and the keys used below are C1, C2 and
            // D. A missing key yields a default pair whose Value is null, which compares unequal
            // to every non-null string.
            Dictionary<string, string> consensiAssistito = sist.Servizi.FSE.GetAgreements(codiceFiscaleAssistito, codiceTutore, tipoPersonaRiferimento);

            // Short-circuit: if the requested consultation value, once transcoded, already equals
            // the stored C2, nothing is written. Example: consultazione "1" transcodes to "true",
            // and with C2 "true" the method returns "true" without any further call.
            if (GetTranscodeAgreement(consultazione) == consensiAssistito.FirstOrDefault(c => c.Key == "C2").Value)
            {
                return "true";
            }
            // The disclosure step runs only when D is exactly "false", so a missing D (null Value)
            // skips it. A No answer returns "false" before any agreement is written.
            if (consensiAssistito.FirstOrDefault(c => c.Key == "D").Value == "false")
            {
                if (TopMostMessageBox.Show("L'assistito dichiara di aver letto l'informativa sulla privacy FSE. Fare click su 'SI' per procedere.", "Informativa", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return "false";
                }
                // The disclosure is stored before the agreements, so it stays recorded even if
                // SetAgreements then fails.
                sist.Servizi.FSE.SetDisclousure(codiceFiscaleAssistito, codiceTutore, tipoPersonaRiferimento);
            }
            //C1, C2, C3
            //imposta sempre il primo
            bool ret = false;
            try
            {
                // Sends C1 unchanged from the remote value together with the new C2, so only the
                // consultation agreement changes on the service.
                if (GetTranscodeAgreement(consultazione) != consensiAssistito.FirstOrDefault(c => c.Key == "C2").Value)
                {
                    ret = sist.Servizi.FSE.SetAgreements(codiceFiscaleAssistito, codiceTutore, consensiAssistito.FirstOrDefault(c => c.Key == "C1").Value,
                        GetTranscodeAgreement(consultazione), tipoPersonaRiferimento);
                }
                else
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                // The error text is searched for FSE-00246 to show a specific message about a
                // minor with no parent or guardian in the registry. Any other error shows its own
                // message. Both paths log the exception and return "false".
                if (ex.Message.Contains("FSE-00246"))
                {
                    TopMostMessageBox.Show("Impossibile registrare il consenso.\r\nIl paziente è minorenne ma in anagrafica non è indicato alcun genitore/tutore. \r\nAccedere all'anagrafica del minore inserendo i dati nella sezione Padre/Madre/Tutore.", "Errore consensi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    TopMostMessageBox.Show(ex.Message, "Errore consensi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                logger.Error(ex);
                return "false";
            }
            if (!ret) return "false";
            return "true";
        }

        /// <summary>
        /// Metodo che transcodifica il valore del consenso
        /// </summary>
        /// <param name="value">valore del consenso</param>
        /// <returns></returns>
        public string GetTranscodeAgreement(string value)
        {
            // Maps host codes to the remote agreement form: "0" gives "false", "1" gives "true",
            // and "" or "ERR" gives "none". Any other value, null included, falls to default and
            // returns an empty string.
            switch (value)
            {
                case "0":
                    return "false";
                case "1":
                    return "true";
                case "":
                case "ERR":
                    return "none";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Metodo che ritorna la descrizione della branca
        /// </summary>
        /// <param name="branca">codice della branca</param>
        /// <returns></returns>
        public string GetTranscodeBranca(string branca)
        {
            // Always returns an empty string, whatever code is passed.
            return string.Empty;
        }
        #endregion

        #region Virtual
        /// <summary>
        /// Part of the interface contract and performs no action.
        /// </summary>
        public void Stop()
        {

        }
        #endregion

        #region IUP_Offline
        /// <summary>
        /// Metodo richiamato in caso di offline per la generazione dell'IUP
        /// </summary>
        /// <param name="codicePrescrittore"></param>
        /// <returns></returns>
        public string GeneraIupOffline(string codicePrescrittore)
        {
            // Delegates to IUP.GeneraIUP with the prescriber code. The session is not used, so no
            // Login check is made.
            return IUP.GeneraIUP(codicePrescrittore);
        }
        #endregion

        #region Notification

        /// <summary>
        /// Metodo che un valore da esadecimale a stringa
        /// </summary>
        /// <param name="HexValue"></param>
        /// <returns></returns>
        public static string ConvertHexToString(string HexValue)
        {
            // Reads two hex digits at a time and appends the character with that code. Example:
            // "4142" gives "AB". An empty input returns an empty string. An odd length makes the
            // last Substring(0, 2) throw, and a non-hex pair makes ToUInt32 throw FormatException.
            string StrValue = "";

            while (HexValue.Length > 0)
            {
                // Each pair yields one char, so only codes up to 0xFF are produced. The string is
                // rebuilt at every step, so the work grows with the square of the input length.
                StrValue += System.Convert.ToChar(System.Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
                HexValue = HexValue.Substring(2, HexValue.Length - 2);
            }
            return StrValue;
        }

        //FSE
        /// <summary>
        /// Metodo che ritorna il consenco della privacy
        /// </summary>
        /// <param name="xmlDati"></param>
        /// <returns></returns>
        public string GetConsensiPrivacy(string xmlDati)
        {
            // Reset to "X" at the start. On the success path they are overwritten below, so "X"
            // remains only when the lookup fails and "X" is returned.
            C1 = "X";
            C2 = "X";
            C3 = "X";
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xmlDati);
            // Host ids arrive hex-encoded and are decoded with ConvertHexToString, while fiscal
            // codes are read as plain text. A missing node throws NullReferenceException, because
            // only tipo_tutor is read with ?.
            string idMw = ConvertHexToString(xml.SelectSingleNode("//consensi/id_mw_user").InnerText);
            string cfUtente = xml.SelectSingleNode("//consensi/cf_user").InnerText;
            string idPaziente = ConvertHexToString(xml.SelectSingleNode("//consensi/id_mw_patient").InnerText);
            string cfPaziente = xml.SelectSingleNode("//consensi/cf_patient").InnerText;
            string cfTutor = xml.SelectSingleNode("//consensi/cf_tutor").InnerText;
            string tipoTutor = xml.SelectSingleNode("//consensi/tipo_tutor")?.InnerText;
            // The user is loaded by the decoded host id, and its fiscal, regional and ASL codes
            // initialise the session. This path therefore does not depend on an earlier Login.
            var user = new UserAdapter(_connectionParams).GetUserFromId(idMw);
            if (sist == null)
            {
                sist = new Main();
            }
            Dictionary<string, string> consensiAssistito = new Dictionary<string, string>();
            try
            {
                // Initialisation runs on every call, even when a session already exists. A failure
                // here or in GetAgreements is logged through the debug manager and answered with
                // "X".
                sist.InizializzaPridaLix(user.CodiceFiscale, user.CodiceRegionale, user.CodiceAsl, false, null, null, true);
                consensiAssistito = sist.Servizi.FSE.GetAgreements(cfPaziente, cfTutor, tipoTutor);
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Errore GetConsensiPrivacy: " + ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR, "GetConsensiPrivacy", "", 880
                    );
                return "X";
            }
            //C1, C2, C3
            C1 = consensiAssistito?.FirstOrDefault(c => c.Key == "C1").Value;
            C2 = consensiAssistito?.FirstOrDefault(c => c.Key == "C2").Value;
            C3 = consensiAssistito?.FirstOrDefault(c => c.Key == "C3").Value;

            // Converted to host form: "true" gives "1", "false" gives "0", and "none" or null
            // gives "".
            string value1 = GetConsenso("C1");
            string value2 = GetConsenso("C2");
            string value3 = GetConsenso("C3");

            Dictionary<string, string> consensiDatabaseMW = new Dictionary<string, string>();
            // Local copy of the same three agreements, read from the autorizzazioni table under
            // the key names used by the writes below.
            GetConsensiDB(idPaziente, consensiDatabaseMW);
            // DefaultIfEmpty supplies a pair with value "" only when the dictionary is empty. When
            // it has other rows but not this key, FirstOrDefault returns a default pair with a
            // null Value. Example: rows only for C2 make consensoValore1 null, so value1 always
            // differs and C1 is written.
            string consensoValore1 = consensiDatabaseMW.DefaultIfEmpty(new KeyValuePair<string, string>("TELBELIA_fse_C1", "")).FirstOrDefault(c => c.Key == "TELBELIA_fse_C1").Value;
            string consensoValore2 = consensiDatabaseMW.DefaultIfEmpty(new KeyValuePair<string, string>("TELBELIA_fse_C2", "")).FirstOrDefault(c => c.Key == "TELBELIA_fse_C2").Value;
            string consensoValore3 = consensiDatabaseMW.DefaultIfEmpty(new KeyValuePair<string, string>("TELBELIA_fse_C3", "")).FirstOrDefault(c => c.Key == "TELBELIA_fse_C3").Value;

            // A local row is written only when the remote value differs from it, which keeps the
            // table in step with the remote agreements.
            if (value1 != "X" && value1 != consensoValore1)
            {
                SetConsensoDB(idPaziente, idMw, "TELBELIA_fse_C1", value1);
            }
            if (value2 != "X" && value2 != consensoValore2)
            {
                SetConsensoDB(idPaziente, idMw, "TELBELIA_fse_C2", value2);
            }
            if (value3 != "X" && value3 != consensoValore3)
            {
                SetConsensoDB(idPaziente, idMw, "TELBELIA_fse_C3", value3);
            }
            // Only C1, in host form, is returned to the caller. C2 and C3 are only synchronised to
            // the table.
            return value1;
        }

        /// <summary>
        /// Metodo che setta il consenco della privacy ocn il DB
        /// </summary>
        /// <param name="idMwPatient"></param>
        /// <param name="idMwUser"></param>
        /// <param name="consenso"></param>
        /// <param name="valore"></param>
        private void SetConsensoDB(string idMwPatient, string idMwUser, string consenso, string valore)
        {
            // Upsert done by hand: the existence query on tipo and codice decides between INSERT
            // and UPDATE. Values are placed in the SQL text after EscapeSql doubles their single
            // quotes, so O'Neil becomes O''Neil.
            using (MilleDbStorage msql = new MilleDbStorage(_connectionParams))
            {
                using (DbConnection cnn = CreateConnection(_connectionParams.ConnectionString()))
                {
                    using (DbCommand cmd = cnn.CreateCommand())
                    {
                        if (msql.ScalarExecute("SELECT tipo, attivata FROM autorizzazioni where tipo = '" + EscapeSql(consenso) + "' and codice = '" + EscapeSql(idMwPatient) + "'") == null)
                        {
                            // A new row records minorenne as '0' and the caller's user id, and
                            // uses current_timestamp for the open, update and last-change times.
                            msql.SqlExecute("INSERT INTO autorizzazioni (codice, tipo, minorenne, attivata, data_open, userid, data_upd, time_last) VALUES ('" + EscapeSql(idMwPatient) + "','" + EscapeSql(consenso) + "','0','" + EscapeSql(valore) + "',current_timestamp,'" + EscapeSql(idMwUser) + "',current_timestamp,current_timestamp)");
                        }
                        else
                        {
                            // The update rewrites the value, both change timestamps and the user
                            // id, leaving codice, tipo and data_open as they were.
                            msql.SqlExecute("UPDATE autorizzazioni SET attivata='" + EscapeSql(valore) + "', data_upd = current_timestamp, time_last = current_timestamp, userid = '" + EscapeSql(idMwUser) + "' WHERE codice = '" + EscapeSql(idMwPatient) + "' and tipo = '" + EscapeSql(consenso) + "'");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raddoppia gli apici di un valore da inserire in un'istruzione SQL
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote. A null value stays null, and when concatenated into SQL
            // text it adds an empty string.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Metodo che crea la connessione al DB
        /// </summary>
        /// <param name="_connectionString"></param>
        /// <returns></returns>
        private DbConnection CreateConnection(string _connectionString)
        {
            // Uses the provider factory registered under the invariant name "Npgsql", so
            // GetFactory throws if that provider is not registered. Unlike the two-argument
            // overload, this one returns the connection unopened.
            DbProviderFactory _providerFactory = DbProviderFactories.GetFactory("Npgsql"); // ProviderName
            DbConnection _dbConnection = _providerFactory.CreateConnection();
            _dbConnection.ConnectionString = _connectionString;
            return _dbConnection;
        }

        /// <summary>
        /// Metodo che legge i consensi della privacy da DB
        /// </summary>
        /// <param name="idMwPatient"></param>
        /// <param name="consensi_db"></param>
        private void GetConsensiDB(string idMwPatient, Dictionary<string, string> consensi_db)
        {
            using (MilleDbStorage msql = new MilleDbStorage(_connectionParams))
            {
                DbProviderFactory providerFactory = msql.ProviderFactory;
                using (System.Data.Common.DbConnection cnn = CreateConnection(_connectionParams.ConnectionString()))
                {
                    // Opened here because the string overload of CreateConnection does not open
                    // the connection.
                    cnn.Open();
                    using (System.Data.Common.DbCommand cmd = cnn.CreateCommand())
                    {
                        // Reads every agreement row for the patient whose tipo matches the
                        // C-series pattern, using the same key names that GetConsensiPrivacy
                        // compares and writes.
                        cmd.CommandText = "SELECT tipo, attivata FROM autorizzazioni where tipo like 'TELBELIA_fse_C%' and codice = '" + EscapeSql(idMwPatient) + "'";
                        using (System.Data.Common.DbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Dictionary.Add throws ArgumentException if two rows share the
                                // same tipo for this patient. Values are stored as their ToString
                                // text.
                                consensi_db.Add(reader[0].ToString(), reader[1].ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Metodo che torna il consenco della privacy
        /// </summary>
        /// <param name="consenso"></param>
        /// <returns></returns>
        public string GetConsenso(string consenso)
        {
            // Unknown names return "X", the same marker GetConsensiPrivacy returns on failure.
            switch (consenso)
            {
                case "C1":
                    return TranscodeToMw(C1);
                case "C2":
                    return TranscodeToMw(C2);
                case "C3":
                    return TranscodeToMw(C3);
                default:
                    return "X";
            }
        }

        /// <summary>
        /// Metodo che torna il consenco della privacy
        /// </summary>
        /// <param name="sistValue"></param>
        /// <returns></returns>
        private string TranscodeToMw(string sistValue)
        {
            string value = "";
            // Inverse of GetTranscodeAgreement for the three known values. Null or any other text
            // gives an empty string.
            switch (sistValue)
            {
                case "none":
                    value = "";
                    break;
                case "false":
                    value = "0";
                    break;
                case "true":
                    value = "1";
                    break;
            }
            return value;
        }

        /// <summary>
        /// Notifica l'evento per vaccini/consensi
        /// </summary>
        /// <param name="evento">Evento</param>
        /// <param name="datiXml">Dati</param>
        /// <param name="custom">Custum</param>
        /// <returns></returns>
        public string Notification(string evento, string datiXml, string custom)
        {
            // Routing depends only on datiXml: <consensi>, <consenso> and <vaccini> are tested as
            // substrings in that order, and the first found picks the branch. Any other payload
            // returns an empty string.
            if (datiXml.Contains("<consensi>"))
            {
                return GetConsensiPrivacy(datiXml);
            }
            if (datiXml.Contains("<consenso>"))
            {
                try
                {
                    var xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(datiXml);
                    // Returns the stored value of the named agreement for the patient. An empty
                    // table for the patient gives "", while rows present but none for this name
                    // give null. Any exception, a missing node included, gives "X".
                    string idMwPatient = ConvertHexToString(xmlDoc.SelectSingleNode("//consenso/id_mw_patient").InnerText);
                    string consenso = xmlDoc.SelectSingleNode("//consenso/nome_consenso").InnerText;
                    Dictionary<string, string> consensiDatabaseMW = new Dictionary<string, string>();
                    GetConsensiDB(idMwPatient, consensiDatabaseMW);
                    var itemDB = consensiDatabaseMW.DefaultIfEmpty(new KeyValuePair<string, string>(consenso, ""))
                        .FirstOrDefault(c => c.Key == consenso);
                    return itemDB.Value;
                }
                catch (Exception)
                {
                    return "X";
                }
            }

            if (datiXml.Contains("<vaccini>"))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(datiXml);
                // The vaccine event arrives as Base64 inside the vaccino element. After decoding,
                // the same XmlDocument is reloaded with it, so the XPaths below address the inner
                // event document.
                var vaccinoEscaped = xmlDoc.SelectSingleNode("//vaccini/vaccino").InnerText;
                var vaccino = Utility.Base64ToString(vaccinoEscaped);
                xmlDoc.LoadXml(vaccino);
                var idVaccino = ConvertHexToString(xmlDoc.SelectSingleNode("//Evento/ELENCO_PARAMETRI/id_prescrizione_mw").InnerText);


                var idPaziente = ConvertHexToString(xmlDoc.SelectSingleNode("//Evento/Elenco_pazienti/PAZIENTE/@id_paziente_mw").InnerText);
                var idMedico = ConvertHexToString(xmlDoc.SelectSingleNode("/Evento/Elenco_pazienti/PAZIENTE/MMG/id_medico_mw").InnerText);
                JsonReference reference = null;
                IAllegatiAdapter<Allegato> allegatoAdapter = new AllegatiAdapter(_connectionParams);
                // The per-patient JSON attachment holds one entry per sent vaccination. It is read
                // with the same id, page and type used when it is saved.
                Allegato allegato = allegatoAdapter.GetAllegatoByID(idPaziente, "vacpugl", 0, TipoAllegato.VaccinazioneEstesa);
                if (allegato != null)
                {
                    // The error handler marks every deserialisation error as handled, so a
                    // malformed attachment does not throw here. A null result is replaced by an
                    // empty list just below.
                    reference = JsonConvert.DeserializeObject<JsonReference>(allegato.Testo, new JsonSerializerSettings
                    {
                        Error = (se, ev) =>
                        {
                            ev.ErrorContext.Handled = true;
                        }
                    });
                }
                if (reference == null)
                {
                    reference = new JsonReference();
                    reference.Data = new List<JsonImmunization>();
                }
                // Every entry with this host vaccine id is flagged ToBeDeleted and has its Deleted
                // flag cleared. This branch changes only the saved list; no remote call is made.
                if (reference.Data.FindAll(d => d.MwId == idVaccino).Count > 0)
                {
                    foreach (var item in reference.Data.FindAll(d => d.MwId == idVaccino))
                    {
                        item.ToBeDeleted = true;
                        item.Deleted = false;
                    }

                }

                List<Allegato> allegati = new List<Allegato>();
                // The attachment is saved even when no entry matched, rewriting the list with
                // fresh insertion and update timestamps.
                Allegato allegatoToSave = new Allegato()
                {
                    IdPazienteMw = IdMwPatient.GetIdMw(idPaziente),
                    IdMedico = IdMwUser.GetIdMw(idMedico),
                    Id = "vacpugl",
                    Testo = JsonConvert.SerializeObject(reference),
                    DataInserimento = DateTime.Now,
                    DataAggiornamento = DateTime.Now,
                    Tipo = TipoAllegato.VaccinazioneEstesa,
                    Pagina = 0,
                    Riferimento = "paziente"
                };
                allegati.Add(allegatoToSave);
                allegatoAdapter.Store(allegati, false);

                return string.Empty;
            }
            return string.Empty;
        }
        #endregion

        #region FSE
        /// <summary>
        /// Metodo che ricerca i documenti dell'assistito nel fascicolo
        /// </summary>
        /// <param name="codiceFiscaleAssistito"></param>
        /// <param name="dalData"></param>
        /// <param name="alData"></param>
        /// <returns></returns>
        public string QueryDocument(string codiceFiscaleAssistito, string dalData, string alData)
        {
            try
            {
                // Requires an earlier Login: with sist null, the resulting exception is rethrown
                // by the catch.
                return sist.Servizi.FSE.QueryDocument(codiceFiscaleAssistito, dalData, alData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Metodo che recupera un documento dell'assistito dal fascicolo
        /// </summary>
        /// <param name="codiceFiscaleAssistito"></param>
        /// <param name="id"></param>
        /// <param name="tipo"></param>
        /// <returns></returns>
        public string RetrieveDocument(string codiceFiscaleAssistito, string id, string tipo)
        {
            string output = string.Empty;
            output = sist.Servizi.FSE.RetrieveDocument(codiceFiscaleAssistito, id, tipo);
            // Text that does not start with the prefix JVBERi is treated as Base64 of a CMS signed
            // envelope. Its content is extracted and turned back into text with ISO-8859-1, which
            // maps each byte to exactly one char. Invalid Base64 throws FormatException to the
            // caller.
            if (!output.StartsWith("JVBERi"))
            {
                output = Encoding.GetEncoding("ISO-8859-1").GetString(EstraiFileDaP7M(Convert.FromBase64String(output)));
            }
            return output;
        }
        private byte[] EstraiFileDaP7M(byte[] signedData)
        {
            // Starts from the input, so any failure (undecodable data or a detached signature)
            // returns the original bytes unchanged.
            byte[] res = signedData;
            try
            {
                SignedCms signedCms = new SignedCms();
                signedCms.Decode(signedData);
                if (signedCms.Detached)
                {
                    // A detached signature carries no content. Throwing inside the try lands in
                    // the empty catch, and the caller gets the signed bytes back.
                    throw new InvalidOperationException("Cannot extract enveloped content from a detached signature.");
                }
                res = signedCms.ContentInfo.Content;
            }
            catch (Exception)
            {
            }
            return res;
        }
        #endregion

        #region VACCINI
        /// <summary>
        /// Metodo che effettua invio dei vaccini
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public string InvioVaccinazione(string xml)
        {
            // Sending is gated by the region resource SIST_Invio_Vaccinazioni_Realtime. An empty
            // value, or one not found inside the text "true|si|yes|1|", returns "OK" without
            // sending. Example: "yes" proceeds, "no" does not.
            string mw_resource = ((String)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SIST_Invio_Vaccinazioni_Realtime", ""));
            if (string.IsNullOrEmpty(mw_resource) || !("true|si|yes|1|".Contains(mw_resource)))
            {
                return "OK";
            }
            XmlDocument xml1 = new XmlDocument();
            // Parsed outside the try, so malformed XML throws to the caller. Everything after it
            // fails silently with an empty result.
            xml1.LoadXml(xml);
            try
            {
                var codiceVaccino = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/codice_mw_vaccino").InnerText;

                // Only the listed vaccine codes and codes starting with CO0 are sent. Any other
                // code is acknowledged with "OK".
                if (!(codiceVaccino == "0005" || codiceVaccino == "001Q" || codiceVaccino == "001G" || codiceVaccino == "000Q"
                    || codiceVaccino == "001H" || codiceVaccino.StartsWith("CO0") || codiceVaccino == "AHZ0"))
                {
                    return "OK";
                }
                var luogoSomministrazione = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/luogo_esecuzione").InnerText;
                // The place must be "1" or "2". Later, "2" maps to home administration and any
                // other value to the clinic.
                if (!(luogoSomministrazione == "1" || luogoSomministrazione == "2"))
                {
                    return "OK";
                }
                var inoculatore = ConvertHexToString(xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/id_inoculatore_mw").InnerText);
                // The inoculator id is hex-decoded. An empty id means no inoculator, and the event
                // is acknowledged with "OK".
                if (string.IsNullOrEmpty(inoculatore))
                {
                    return "OK";
                }
                var idVaccino = ConvertHexToString(xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/id_prescrizione_mw").InnerText);
                var idPaziente = ConvertHexToString(xml1.SelectSingleNode("/Evento/Elenco_pazienti/PAZIENTE/@id_paziente_mw").InnerText);
                var cfMEdico = xml1.SelectSingleNode("/Evento/Elenco_pazienti/PAZIENTE/MMG/PERSONA/codice_fiscale").InnerText;
                var categoriaRischio = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/codice_mw_categoria_rischio_vaccino").InnerText;
                var lotto = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/lotto").InnerText;
                var expiryDate = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/data_scadenza_lotto").InnerText;
                var nomeFarmaco = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/nome_farmaco").InnerText;
                var aicFarmaco = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/codice_minsan").InnerText;
                // Optional fields use ?. and stay null when absent. The mandatory fields above
                // throw on a missing node, which the outer catch turns into an empty result.
                var siteInoculo = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/sito")?.InnerText;
                var viaDiSomministrazione = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/via")?.InnerText;

                var gravidanza = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/gravidanza")?.InnerText;
                var recapitoCellulare = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/recapito_cellulare")?.InnerText;
                var recapitoEmail = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/recapito_email")?.InnerText;
                DateTime dataEsecuzione;
                // TryParseExact sets DateTime.MinValue when the text does not match yyyy/MM/dd, so
                // a bad date is sent as that default value and is not rejected.
                DateTime.TryParseExact(xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/data_esecuzione").InnerText, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dataEsecuzione);
                DateTime dataScadenza;
                DateTime.TryParseExact(expiryDate, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dataScadenza);
                var categoriaRischioSani = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/codice_mw_categoria_rischio_vaccino_sani")?.InnerText;
                var categoriaRischioCondizione = xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/codice_mw_categoria_rischio_vaccino_cond")?.InnerText;


                IPaziente paziente = null;
                var categoria = new Tuple<string, string>("", "Nessuna indicazione");
                IVaccinoAdapter<Vaccino> vaccinoAdapter = new VaccinoAdapter(_connectionParams);
                var vaccino = vaccinoAdapter.GetVaccinoByID(idVaccino, idPaziente);
                vaccino.Luogo = luogoSomministrazione == "2" ? LuogoEsecuzioneVaccino.Domicilio : LuogoEsecuzioneVaccino.Ambulatorio;
                // Both risk categories are mapped to regional codes through tbl_attributi: first
                // by vaccine code plus category, then by category alone.
                categoriaRischioSani = GetCategoriaRischio(codiceVaccino, categoriaRischioSani);
                categoriaRischioCondizione = GetCategoriaRischio(codiceVaccino, categoriaRischioCondizione);
                GetVaccineExt(vaccino);
                if (!string.IsNullOrEmpty(lotto))
                {
                    // Batch codes longer than 14 characters are cut to their first 14 and trimmed;
                    // shorter ones are kept as given. Example: a 20-character batch keeps
                    // characters 0 to 13.
                    lotto = (lotto.Length > 14) ? lotto?.Substring(0, 14).Trim() : lotto;
                }

                // Reformatted from the slash form to yyyy-MM-dd for the service.
                expiryDate = (dataScadenza).ToString("yyyy-MM-dd");
                // The patient is loaded through the vaccine's own patient id, and the inoculator
                // through the decoded inoculator id.
                paziente = new PazienteAdapter(_connectionParams).GetPatientFromId(vaccino.IdPazienteMw.IdStr);
                IUser inoculatore1 = new UserAdapter(_connectionParams).GetUserFromId(inoculatore);
                //Ver 20.2.64 PRIDALIX-250 GESTIONE WS VACCINAZIONI 
                string risultatoInvio = string.Empty;
                bool oscurato = false;
                JsonReference reference = null;
                IAllegatiAdapter<Allegato> allegatoAdapter = new AllegatiAdapter(_connectionParams);
                Allegato allegato = allegatoAdapter.GetAllegatoByID(paziente.IdMw.IdStr, "vacpugl", 0, TipoAllegato.VaccinazioneEstesa);
                if (allegato != null)
                {
                    reference = JsonConvert.DeserializeObject<JsonReference>(allegato.Testo, new JsonSerializerSettings
                    {
                        Error = (se, ev) =>
                        {
                            ev.ErrorContext.Handled = true;
                        }
                    });
                }
                if (reference == null)
                {
                    reference = new JsonReference();
                    reference.Data = new List<JsonImmunization>();
                }
                // The last entry with this vaccine id is used, so when the list holds several, the
                // one appended last wins.
                var immuReference = reference?.Data?.LastOrDefault(d => d.MwId == vaccino.Id);
                if (immuReference == null)
                {
                    immuReference = new JsonImmunization();
                    immuReference.Error = string.Empty;
                    immuReference.MwId = vaccino.Id;
                    // Fingerprint of the fields whose change triggers an update: execution date,
                    // AIC code, healthy-risk category, ASL-supplied flag, batch, site and route.
                    // The date part uses DateTime's default, culture-dependent format.
                    immuReference.ImmuCheckData = $"{dataEsecuzione}-{aicFarmaco}|{categoriaRischioSani}|{vaccino.FornitoDaAsl}|{lotto}|{siteInoculo}|{viaDiSomministrazione}";
                    reference.Data.Add(immuReference);
                }

                // The state follows from the stored remote id: no id means never sent (Inserita),
                // an id means sent before (Sincronizzata).
                enStati enStato = string.IsNullOrEmpty(immuReference.ImmunizationId) ? enStati.Inserita : enStati.Sincronizzata;
                if (enStato == enStati.Sincronizzata)
                {
                    //aggiorno lo stato dalla reference per prendermi eventuali dati qui aggiornati su disco
                    immuReference = reference.Data.Find(d => d.MwId == immuReference.MwId);
                    if (allegato != null)
                    {
                        // Recomputed with the same layout as the stored fingerprint. Any
                        // difference, such as a corrected batch, switches the state to Modificata
                        // and stores the new fingerprint.
                        var newCheckData = $"{dataEsecuzione}-{aicFarmaco}|{categoriaRischioSani}|{vaccino.FornitoDaAsl}|{lotto}|{siteInoculo}|{viaDiSomministrazione}";

                        if (immuReference != null && immuReference.ImmuCheckData != newCheckData)
                        {
                            enStato = enStati.Modificata;
                            immuReference.ImmuCheckData = newCheckData;
                        }
                    }
                    else
                    {
                        // A stored remote id with no attachment to compare against is acknowledged
                        // without sending.
                        return "OK";
                    }
                }

                vaccino.RecapitoCellulare = recapitoCellulare;
                vaccino.RecapitoEmail = recapitoEmail;
                // Inserita sends a new record and Modificata updates the existing one. An
                // unchanged Sincronizzata entry returns "OK" before anything is saved.
                switch (enStato)
                {
                    case enStati.Inserita:
                        // Obscuring is read from the local autorizzazioni table for the patient
                        // and the patient's IDTitolare. It stays false when no row exists.
                        oscurato = GetOscuramentoFSE(oscurato, IdMwPatient.GetIdMw(idPaziente).IdStr, paziente.IDTitolare.IdStr);
                        risultatoInvio = InviaVaccino(immuReference, vaccino, inoculatore1, categoriaRischioSani, categoriaRischioCondizione, lotto, expiryDate, paziente, oscurato, gravidanza,
                            siteInoculo, viaDiSomministrazione, dataEsecuzione, aicFarmaco);

                        break;
                    case enStati.Modificata:
                        oscurato = GetOscuramentoFSE(oscurato, IdMwPatient.GetIdMw(idPaziente).IdStr, paziente.IDTitolare.IdStr);
                        risultatoInvio = AggiornaVaccino(immuReference, vaccino, inoculatore1, categoriaRischioSani, categoriaRischioCondizione, lotto, expiryDate, paziente, oscurato, gravidanza,
                            siteInoculo, viaDiSomministrazione, dataEsecuzione, aicFarmaco);
                        if (string.IsNullOrEmpty(risultatoInvio))
                        {
                            immuReference.ImmuCheckData = string.Empty;
                        }
                        break;
                    default:
                        return "OK";
                }
                // The JSON list is saved whether or not the send succeeded. The error text and the
                // fingerprint, cleared after a failed update so it is sent again, are stored with it.
                AggiornaListaVacciniPaziente(reference, vaccino, categoria);

                // A non-empty result is the remote vaccination id, returned after a success
                // message. An empty result shows the collected error text and falls through to the
                // empty return.
                if (!string.IsNullOrEmpty(risultatoInvio))
                {
                    TopMostMessageBox.Show("Somministrazione vaccino notificato con successo.", "Integrazione SIST vaccinazioni", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return risultatoInvio;
                }
                else
                {
                    TopMostMessageBox.Show("Errore nell'invio del vaccino: \r\n" + immuReference.Error, "Integrazione SIST vaccinazioni", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
            }
            // Reached after a failed send or any swallowed exception. The empty string tells the
            // caller the send did not succeed.
            return string.Empty;
        }
        //PRIDALIX-250 GESTIONE WS VACCINAZIONI
        /// <summary>
        /// Sostituisce il service invioVaccino tenendo conto dell'update
        /// </summary>
        /// <param name="v"></param>
        /// <param name="vaccino"></param>
        /// <param name="inoculatore"></param>
        /// <returns></returns>
        private string AggiornaVaccino(JsonImmunization v, Vaccino vaccino, IUser inoculatore, string condizioneRischio, string categoriaRischio, string lotto, string expdate, IPaziente paziente,
            bool oscurato, string gravidanza, string sitoInoculo, string viaDiSomministrazione, DateTime? dataEsecuzione, string codiceAic)
        {
            // Declared dynamic because the members of the update result are resolved by name at
            // run time: successo.esito, successo.idVaccinazione and the errore array.
            dynamic risultato = null;
            try
            {
                // The remote id stored by an earlier send identifies the record to update.
                // Exceptions are swallowed and leave risultato null, so the method returns an
                // empty string. This includes a null FornitoDaAsl, whose .Value throws while the
                // arguments are built.
                risultato = sist.Servizi.UpdateVaccinazione(v.ImmunizationId,
                    oscurato,
                    categoriaRischio,
                    codiceAic,
                    paziente.CodiceFiscale,
                    inoculatore.CodiceFiscale,
                    "160" + inoculatore.CodiceAsl,
                    condizioneRischio,
                    dataEsecuzione != null ? dataEsecuzione.GetValueOrDefault().ToString("yyyy-MM-dd") : null,
                    vaccino.FornitoDaAsl.Value ? "01" : "03",
                    lotto,
                    expdate,
                    GetInoculo(sitoInoculo).Item1,
                    GetTipoErogatore(inoculatore),
                    GetViaDiSomministrazione(viaDiSomministrazione).Item1,
                    gravidanza,
                    vaccino.Luogo == LuogoEsecuzioneVaccino.Domicilio ? "1" : "0",
                    vaccino.RecapitoCellulare,
                    vaccino.RecapitoEmail
                    );
            }
            catch (Exception)
            {

            }
            ImmunizationView vativ = new ImmunizationView();
            // An esito of "OK" counts as success: the local extra vaccine data is written and the
            // remote id is returned.
            if (risultato?.successo != null && risultato.successo.esito == "OK")
            {
                SetInformazioniVaccino(vativ, vaccino, risultato.successo.idVaccinazione);
                return risultato.successo.idVaccinazione;
            }
            else
            {
                // Error descriptions are collected into v.Error, one " - text" line each. An error
                // with code L00010 that carries a vaccination id is treated as success: the first
                // such id is returned and the loop stops.
                if (risultato?.errore != null && risultato.errore.Length > 0)
                {
                    v.Error = "";
                    foreach (var item in risultato.errore)
                    {
                        v.Error += " - " + item.descrizione + "\r\n";
                        if (item.codice == "L00010" && !string.IsNullOrEmpty(item.idVaccinazione))
                        {
                            SetInformazioniVaccino(vativ, vaccino, item.idVaccinazione);
                            return item.idVaccinazione;
                        }
                    }
                }
            }
            return string.Empty;

        }
        /// <summary>
        /// Effettua la cancellazione del vaccino
        /// </summary>
        /// <param name="v"></param>
        /// <param name="cfMEdico"></param>
        /// <returns></returns>
        private bool EliminaVaccino(ImmunizationView v, string cfMEdico)
        {
            dynamic risultato = null;
            try
            {
                // The deletion is identified by the doctor's fiscal code and the remote id held in
                // v.Id.
                risultato = sist.Servizi.DeleteVaccinazione(cfMEdico, v.Id);
            }
            catch (Exception ex)
            {
                v.Errore = ex.Message;
                v.InErrore = true;
            }
            // On success the view is marked as cancelled on the network and cleared of errors, and
            // Stato mirrors the enum name.
            if (risultato?.successo != null && risultato.successo.esito == "OK")
            {
                v.StatoVaccino = enStati.AnnullataRete;
                v.DaInviare = false;
                v.InErrore = false;
                v.Errore = "";
                v.Stato = v.StatoVaccino.ToString();
                return true;
            }
            else
            {
                // Descriptions are appended to Errore and InErrore is set. With no error list,
                // false is returned and the view holds at most the text of a caught exception.
                if (risultato?.errore != null && risultato.errore.Length > 0)
                {
                    foreach (var item in risultato.errore)
                    {
                        v.Errore += " - " + item.descrizione;
                    }
                    v.InErrore = true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the valore of the first cart_virtual row for this vaccine id, or an empty string
        /// when there is none. The connection is opened by the two-argument CreateConnection.
        /// </summary>
        public string GetVaccineExt(Vaccino vac)
        {
            using (MilleDbStorage msql = new MilleDbStorage(_connectionParams))
            {
                DbProviderFactory providerFactory = msql.ProviderFactory;
                using (System.Data.Common.DbConnection cnn = CreateConnection(providerFactory, _connectionParams))
                {
                    using (System.Data.Common.DbCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandText = "select valore from cart_virtual where item_id='vaccino_ext' AND virtual_sub_id='" + EscapeSql(vac.Id) + "' AND virtual_id='vaccino' ";
                        using (System.Data.Common.DbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return reader[0].ToString();
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Looks up the regional risk code for a vaccine and a host category. The first key joins
        /// vaccine code and category with '_', so "0005" and "AB" give "0005_AB". If that finds
        /// nothing, the category alone is tried.
        /// </summary>
        private string GetCategoriaRischio(string mwCodiceVaccino, string mwCategoriaRischio)
        {
            string value = string.Empty;
            using (MilleDbStorage msql = new MilleDbStorage(_connectionParams))
            {
                DbProviderFactory providerFactory = msql.ProviderFactory;
                using (System.Data.Common.DbConnection cnn = CreateConnection(providerFactory, _connectionParams))
                {
                    // CreateConnection(factory, params) has already opened the connection, so this
                    // check normally skips Open.
                    if (cnn.State != ConnectionState.Open)
                    {
                        cnn.Open();
                    }
                    using (System.Data.Common.DbCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT valore from tbl_attributi where tabella = 'categoria_rischio' and attributo = 'cod_reg' and regione ='160' and codice = '" + EscapeSql(mwCodiceVaccino) + "_" + EscapeSql(mwCategoriaRischio) + "'";
                        using (System.Data.Common.DbDataReader reader = cmd.ExecuteReader())
                        {
                            // When several rows match, the last one read wins.
                            while (reader.Read())
                            {
                                value = reader[0].ToString();
                            }
                        }
                        if (string.IsNullOrEmpty(value))
                        {
                            cmd.CommandText = "SELECT valore from tbl_attributi where tabella = 'categoria_rischio' and attributo = 'cod_reg' and regione ='160' and codice = '" + EscapeSql(mwCategoriaRischio) + "'";
                            using (System.Data.Common.DbDataReader reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    value = reader[0].ToString();
                                }
                            }
                        }
                    }
                }
            }
            // Every "CR" and "CS" occurrence is removed, not only a leading one. Example: "CR12"
            // becomes "12". No matching row at all gives an empty string.
            return value.Replace("CR", "").Replace("CS", "");
        }

        /// <summary>
        /// Metodo che aggiorna la lista dei vaccini del paziente
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="vaccino"></param>
        /// <param name="categoria"></param>
        private void AggiornaListaVacciniPaziente(JsonReference reference, Vaccino vaccino, Tuple<string, string> categoria)
        {
            // Saves the whole JSON list as the patient's attachment with id "vacpugl", page 0 and
            // type VaccinazioneEstesa, the same keys used when the list is read.
            IAllegatiAdapter<Allegato> allegatoAdapter = new AllegatiAdapter(_connectionParams);
            {
                List<Allegato> allegati = new List<Allegato>();
                // Insertion and update dates are both set to the current time on every save, so
                // each save replaces the stored list as a whole.
                Allegato allegatoToSave = new Allegato()
                {
                    IdPazienteMw = vaccino.IdPazienteMw,
                    IdMedico = vaccino.IdMedico,
                    Id = "vacpugl",
                    Testo = JsonConvert.SerializeObject(reference),
                    DataInserimento = DateTime.Now,
                    DataAggiornamento = DateTime.Now,
                    Tipo = TipoAllegato.VaccinazioneEstesa,
                    Pagina = 0,
                    Riferimento = "paziente"
                };
                allegati.Add(allegatoToSave);
                allegatoAdapter.Store(allegati, false);
            }
        }

        /// <summary>
        /// Invia il vaccino
        /// </summary>
        /// <param name="v"></param>
        /// <param name="vaccino"></param>
        /// <param name="inoculatore"></param>
        /// <returns></returns>
        private string InviaVaccino(JsonImmunization v, Vaccino vaccino, IUser inoculatore, string condizioneRischio, string categoriaRischio, string lotto, string expdate, IPaziente paziente,
            bool oscurato, string gravidanza, string sitoInoculo, string viaDiSomministrazione, DateTime? dataEsecuzione, string codiceAic)

        {
            // The error text is cleared before the call, so after a failure v.Error holds only
            // this attempt's descriptions.
            v.Error = "";
            setVaccinazioneResItem risultato = null;
            try
            {
                // Arguments follow SetVaccinazione's order, with condizioneRischio before
                // categoriaRischio. The ASL code is prefixed with the literal "160", and
                // FornitoDaAsl maps true to "01" and false to "03". Any exception leaves risultato
                // null.
                risultato = sist.Servizi.SetVaccinazione(oscurato, categoriaRischio, codiceAic, paziente.CodiceFiscale, inoculatore.CodiceFiscale,
                    "160" + inoculatore.CodiceAsl,
                    condizioneRischio,
                    dataEsecuzione != null ? dataEsecuzione.GetValueOrDefault().ToString("yyyy-MM-dd") : null,
                    vaccino.FornitoDaAsl.Value ? "01" : "03",
                    lotto,
                    expdate,
                    GetInoculo(sitoInoculo).Item1,
                    GetTipoErogatore(inoculatore),
                    GetViaDiSomministrazione(viaDiSomministrazione).Item1,
                    gravidanza,
                    vaccino.Luogo == LuogoEsecuzioneVaccino.Domicilio ? "1" : "0",
                    vaccino.RecapitoCellulare,
                    vaccino.RecapitoEmail
                    );
            }
            catch (Exception)
            {

            }
            ImmunizationView vativ = new ImmunizationView();
            // The remote id is also stored in v.ImmunizationId. Once the list is saved, the next
            // InvioVaccinazione for this vaccine finds the id and takes the Sincronizzata path.
            if (risultato?.successo != null && risultato.successo.esito == "OK")
            {
                SetInformazioniVaccino(vativ, vaccino, risultato.successo.idVaccinazione);
                v.ImmunizationId = risultato.successo.idVaccinazione;
                return risultato.successo.idVaccinazione;
            }
            else
            {
                if (risultato?.errore != null && risultato.errore.Length > 0)
                {
                    foreach (var item in risultato.errore)
                    {
                        v.Error += " - " + item.descrizione + "\r\n";
                        // Code L00010 with an id is handled like a normal success: the id is
                        // stored in the entry and returned.
                        if (item.codice == "L00010" && !string.IsNullOrEmpty(item.idVaccinazione))
                        {
                            SetInformazioniVaccino(vativ, vaccino, item.idVaccinazione);
                            v.ImmunizationId = item.idVaccinazione;
                            return item.idVaccinazione;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Setta le informazioni aggiuntive del vaccino
        /// </summary>
        /// <param name="v"></param>
        /// <param name="vaccino"></param>
        /// <param name="idVaccino"></param>
        /// <returns></returns>
        private bool SetInformazioniVaccino(ImmunizationView v, Vaccino vaccino, string idVaccino)
        {
            IVaccinoAdapter<Vaccino> vaccinoAdapter = new VaccinoAdapter(_connectionParams);
            // Only the part before the first '|' of the first reason is stored. An empty reason
            // list stores an empty string.
            var motivoVaccinazione = vaccino.MotivoVaccinazione.Count > 0 ? vaccino.MotivoVaccinazione[0].Split('|')[0] : "";
            // Writes the vaccine's extra fields and the remote id to the host database, with the
            // two booleans sent as "1" or "0".
            vaccinoAdapter.SetInformazioniAggiuntiveVaccino(vaccino.IdPazienteMw.IdStr, vaccino.Id, vaccino.SitoInoculo, vaccino.ViaDiSomministrazione,
                vaccino.CampagnaVaccinale == true ? "1" : "0", vaccino.PercorsoVaccinale == true ? "1" : "0", idVaccino,
                motivoVaccinazione, vaccino.CodicePip, vaccino.CodiceIstatLuogoVaccinazione,
                vaccino.CodiceDistrettoLuogoVaccinazione, vaccino.Oscurato.GetValueOrDefault());
            // The view is marked synchronised and free of errors. The callers here create a fresh
            // view for each call.
            v.Id = idVaccino;
            v.DaInviare = false;
            v.StatoVaccino = enStati.Sincronizzata;
            v.Stato = v.StatoVaccino.ToString();
            v.InErrore = false;
            v.Errore = "";
            return true;
        }

        /// <summary>
        /// Metodo che ritorna la via di somministrazione
        /// </summary>
        /// <param name="viaDiSomministrazione"></param>
        /// <returns></returns>
        private static Tuple<string, string> GetViaDiSomministrazione(string viaDiSomministrazione)
        {
            // Maps the host route code to a two-digit code, and callers send only Item1. NASINHL
            // and ALTRO both map to "05", and null or unknown codes fall back to "01".
            switch (viaDiSomministrazione)
            {
                case "IM"://INTRAMUSCOLO-
                    return new Tuple<string, string>("01", "Intramuscolare");
                case "ID"://INTRADERMICO-
                    return new Tuple<string, string>("03", "Sottocutanea");
                case "SQ"://SOTTOCUTANEO-
                    return new Tuple<string, string>("02", "Intradermica");
                case "PO"://ORALE-
                    return new Tuple<string, string>("04", "Orale");
                case "NASINHL":
                case "ALTRO":
                    return new Tuple<string, string>("05", "Altra via");
                default:
                    return new Tuple<string, string>("01", "Intramuscolare");

            }
        }
        /// <summary>
        /// Metodo che ritorna se è stata una struttura Pubblica o da MMG
        /// </summary>
        /// <param name="practitioner"></param>
        /// <returns></returns>
        private string GetTipoErogatore(IUser practitioner)
        {
            //3 - strutture Pubblica
            //4 - MMG
            if (practitioner.Contratto == Eu.Teltaza.MilleCommons.Beans.TipoContratto.MMG)
            {
                return "4";
            }
            return "3";
        }
        /// <summary>
        /// Metodo che ritorna dove è stato inoculato il vaccino
        /// </summary>
        /// <param name="sitoInoculo"></param>
        /// <returns></returns>
        private static Tuple<string, string> GetInoculo(string sitoInoculo)
        {
            // Maps the host site code to a two-digit code from "01" to "07", and callers send only
            // Item1. Null or unknown sites fall back to "01".
            switch (sitoInoculo)
            {
                case "LD":
                    return new Tuple<string, string>("01", "deltoide sinistro");
                case "RD":
                    return new Tuple<string, string>("02", "deltoide destro");
                case "LT":
                    return new Tuple<string, string>("03", "quadricipite della coscia sinistra");
                case "RT":
                    return new Tuple<string, string>("04", "quadricipite della coscia destra");
                case "LG":
                    return new Tuple<string, string>("05", "gluteo sinistro");
                case "RG":
                    return new Tuple<string, string>("06", "deltoide sinistro");
                case "ALTRO":
                    return new Tuple<string, string>("07", "deltoide sinistro");
                default:
                    return new Tuple<string, string>("01", "deltoide sinistro");
            }
        }
        /// <summary>
        /// Metodo che testa se il paziente deve rimanere opscurato
        /// </summary>
        /// <param name="oscurato"></param>
        /// <param name="idPaziente"></param>
        /// <param name="idMedico"></param>
        /// <returns></returns>
        //FSE
        private bool GetOscuramentoFSE(bool oscurato, string idPaziente, string idMedico)
        {
            // The incoming oscurato is the fallback. Each row read overwrites it, so with several
            // rows the last wins. A stored "1" means true, any other stored value means false.
            using (MilleDbStorage msql = new MilleDbStorage(_connectionParams))
            {
                DbProviderFactory providerFactory = msql.ProviderFactory;
                using (System.Data.Common.DbConnection cnn = CreateConnection(providerFactory, _connectionParams))
                {
                    using (System.Data.Common.DbCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT attivata FROM autorizzazioni where tipo like 'TELBELIA_fse_2' and  codice ='" + EscapeSql(idPaziente) + "' and userid = '" + EscapeSql(idMedico) + "'";
                        using (System.Data.Common.DbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                oscurato = reader[0].ToString() == "1" ? true : false;
                            }
                        }
                    }
                }
            }
            return oscurato;
        }
        /// <summary>
        /// Opens the connection before returning it, so callers receive an open connection. The
        /// string overload leaves opening to the caller.
        /// </summary>
        protected internal DbConnection CreateConnection(DbProviderFactory _providerFactory, DBConnectionParams _connectionParams)
        {
            DbConnection _dbConnection = _providerFactory.CreateConnection();
            _dbConnection.ConnectionString = _connectionParams.ConnectionString();
            _dbConnection.Open();
            return _dbConnection;
        }

        string IPridaLix.CancellaVaccinazione(string xml)
        {
            // "NI" is returned when sending is disabled, and also when an exception is swallowed
            // below.
            string ret = "NI";
            //Bisogna effettuarlo se il flag di inviro ella wriabile mw gate è settata
            string mw_resource = ((String)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SIST_Invio_Vaccinazioni_Realtime", ""));
            // Same realtime gate as InvioVaccinazione: an empty value, or one not found in the
            // accepted list text, skips the cancellation.
            if (string.IsNullOrEmpty(mw_resource) || !("true|si|yes|1|".Contains(mw_resource)))
            {
                return ret;
            }
            XmlDocument xml1 = new XmlDocument();
            // Parsed outside the try, so malformed XML throws to the caller and is not answered
            // with "NI".
            xml1.LoadXml(xml);
            try
            {
                var idVaccino = ConvertHexToString(xml1.SelectSingleNode("/Evento/ELENCO_PARAMETRI/id_prescrizione_mw").InnerText);
                var idPaziente = ConvertHexToString(xml1.SelectSingleNode("/Evento/Elenco_pazienti/PAZIENTE/@id_paziente_mw").InnerText);
                var cfMEdico = xml1.SelectSingleNode("/Evento/Elenco_pazienti/PAZIENTE/MMG/PERSONA/codice_fiscale").InnerText;
                UserAdapter userAdapter = new UserAdapter(_connectionParams);
                IVaccinoAdapter<Vaccino> vaccinoAdapter = new VaccinoAdapter(_connectionParams);
                // A null vaccine makes the later vaccino.Id access throw. The catch swallows that,
                // and the method returns "NI".
                var vaccino = vaccinoAdapter.GetVaccinoByID(idVaccino, idPaziente);
                JsonReference reference = null;
                IAllegatiAdapter<Allegato> allegatoAdapter = new AllegatiAdapter(_connectionParams);
                Allegato allegato = allegatoAdapter.GetAllegatoByID(idPaziente, "vacpugl", 0, TipoAllegato.VaccinazioneEstesa);
                if (allegato != null)
                {
                    reference = JsonConvert.DeserializeObject<JsonReference>(allegato.Testo, new JsonSerializerSettings
                    {
                        Error = (se, ev) =>
                        {
                            ev.ErrorContext.Handled = true;
                        }
                    });
                }
                // Without a stored remote id nothing was ever sent, so there is nothing to cancel
                // and "true" is returned. This also covers a missing attachment or a missing
                // entry.
                var immuReference = reference?.Data?.LastOrDefault(d => d.MwId == vaccino.Id);
                if (string.IsNullOrEmpty(immuReference?.ImmunizationId))
                {
                    return "true";
                }

                var vi = new ImmunizationView();
                vi.Id = immuReference?.ImmunizationId;
                // Only a confirmed remote deletion marks the entry Deleted and rewrites the list.
                // A refused deletion returns "false" and leaves the list unchanged.
                if (EliminaVaccino(vi, cfMEdico))
                {
                    TopMostMessageBox.Show("Annullamento vaccino notificato con successo.", "Integrazione SIST vaccinazioni", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ret = "true";
                    immuReference.Deleted = true;
                    AggiornaListaVacciniPaziente(reference, vaccino, null);
                }
                else
                {
                    return "false";
                }

            }
            catch (Exception)
            {
            }
            return ret;
        }
        #endregion

        #region Excel Vaccinazioni
        /// <summary>
        /// Importa il file Excel delle vaccinazioni
        /// </summary>
        /// <param name="filenameExcel"></param>
        /// <param name="fnXsltSarvToMw"></param>
        /// <param name="downloadDir"></param>
        /// <param name="silent"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        bool IPridaLix.ImportaFileVaccinazioni(string filenameExcel, string fnXsltSarvToMw, string downloadDir, bool silent, out string errorMessage)
        {
            // In interactive mode the wait cursor is set and pending messages are processed, so
            // the cursor shows before the blocking import starts.
            if (!silent)
            {
                Cursor.Current = Cursors.WaitCursor;
                Application.DoEvents();
            }
            return ExcelImportVaccinationRecords(filenameExcel, fnXsltSarvToMw, downloadDir, out errorMessage);
        }

        private static bool ExcelImportVaccinationRecords(string filenameExcel, string fnXsltSarvToMw, string downloadDir, out string errorMessage)
        {
            try
            {
                // The sheet is turned into XML with root Elenco_vaccini and one VACCINO element
                // per row.
                string dalXLSdataSet = ExcelToXml(filenameExcel, "Elenco_vaccini", "VACCINO", out errorMessage);
                if (!string.IsNullOrWhiteSpace(dalXLSdataSet))
                {
                    // The caller's stylesheet converts the sheet XML. The result is written to a
                    // unique file whose name is downloadDir followed directly by
                    // SARV_lista_vaccinazioni.xml, so downloadDir must end with its separator.
                    string tmpConvDal = DaoTools.XsltTransform(dalXLSdataSet, fnXsltSarvToMw, false);
                    File.WriteAllText(global::Utility.Tools.GetUniqueFilename(downloadDir + "SARV_lista_vaccinazioni.xml"), tmpConvDal);
                    // Success means at least one VACCINO element under Elenco_vaccini in the
                    // transformed XML. Otherwise control falls to the generic error at the end.
                    if (XDocument.Parse(tmpConvDal).Descendants("Elenco_vaccini").Descendants("VACCINO").Count() > 0)
                    {
                        return true;
                    }
                }
                else
                {
                    // A blank conversion replaces any message ExcelToXml set with the generic
                    // wrong-format text.
                    errorMessage = "ATTENZIONE: formato file errato. Verificare di aver selezionato il corretto file Excel scaricato dal portale regionale GIAVA.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as an unsupported extension or a stylesheet failure, get the
                // same user text and are logged with their real message.
                errorMessage = "ATTENZIONE: formato file errato. Verificare di aver selezionato il corretto file Excel scaricato dal portale regionale GIAVA.";
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR, "ExcelImportVaccinationRecords", "", 1839);
                return false;
            }

            errorMessage = "ATTENZIONE: formato file errato. Verificare di aver selezionato il corretto file Excel scaricato dal portale regionale GIAVA.";
            return false;
        }

        private static string ExcelToXml(string filenameExcel, string xmlRoot, string xmlNode, out string errorMessage)
        {
            string ret;
            // The extension test is case-sensitive: only ".xls" takes the OLE DB route, and
            // everything else goes to the zip reader, which accepts only ".xlsx". Example:
            // "file.XLS" reaches the zip reader, which throws FormatException.
            if (Path.GetExtension(filenameExcel).Equals(".xls"))
            {
                ret = ExcelToXmlByOLEDB(filenameExcel, xmlRoot, xmlNode, out errorMessage);
            }
            else
            {
                // The raw worksheet XML taken from the zip goes through the
                // EXCEL_to_XML_vaccinazioni.xsl stylesheet before being returned.
                ret = DaoTools.XsltTransform(ExcelToXmlByUnzip(filenameExcel, out errorMessage), "EXCEL_to_XML_vaccinazioni.xsl", false);
            }
            return ret;
        }

        private static string ExcelToXmlByUnzip(string filenameExcel, out string errorMessage)
        {
            errorMessage = string.Empty;
            String xmlString = string.Empty;
            if (!Path.GetExtension(filenameExcel).Equals(".xlsx"))
            {
                throw new FormatException("Tipo file non supportato");
            }

            try
            {
                // FileShare.ReadWrite lets the workbook be read while another program has it open
                // for writing.
                using (FileStream fs = new FileStream(filenameExcel, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Read))
                    {
                        //target file is typically xl/worksheets/sheet1.xml
                        foreach (ZipArchiveEntry entry in zip.Entries)
                        {
                            // Every entry whose name ends with sheet1.xml is read and the last one
                            // is kept. No other worksheet is converted.
                            if (entry.FullName.EndsWith("sheet1.xml", StringComparison.OrdinalIgnoreCase))
                            {
                                using (StreamReader reader = new StreamReader(entry.Open()))
                                {
                                    xmlString = reader.ReadToEnd();
                                }
                            }
                        }

                        // The worksheet is read in a first pass, so the shared strings can be
                        // substituted into it in this second pass.
                        foreach (ZipArchiveEntry entry in zip.Entries)
                        {
                            if (entry.FullName.EndsWith("sharedStrings.xml", StringComparison.OrdinalIgnoreCase))
                            {
                                string xmlSharedStringsContent = string.Empty;
                                using (StreamReader reader = new StreamReader(entry.Open()))
                                {
                                    xmlSharedStringsContent = reader.ReadToEnd();
                                }

                                Dictionary<int, string> dictionaryIndexValue = new Dictionary<int, string>();
                                XDocument xdoc = XDocument.Parse(xmlSharedStringsContent);
                                int count = 0;
                                foreach (XElement el in xdoc.Descendants().Where(p => p.Name.LocalName.Equals("si")))
                                {
                                    // Shared strings are numbered in order of their <si> elements,
                                    // starting at 0, joining the text of all their runs. Ampersands
                                    // and angle brackets are escaped before the text is put back
                                    // into XML.
                                    dictionaryIndexValue.Add(count++, string.Concat(el.Descendants().Where(p => p.Name.LocalName.Equals("t")).Select(p => p.Value)).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));
                                }
                                // The closing </v> in the pattern stops index 1 from matching
                                // <v>10</v>. One Regex.Replace over the whole sheet runs for each
                                // shared string, so the cost grows with both counts.
                                foreach (KeyValuePair<int, string> kvp in dictionaryIndexValue)
                                {
                                    // Each shared-string cell (t="s") "<v>n</v>" is replaced with an
                                    // inline string. "<v>0</v>" becomes "<is><t>first string</t></is>".
                                    xmlString = Regex.Replace(xmlString, @"(<c\b[^>]*\bt=""s""[^>]*>)<v>" + kvp.Key + "</v>", m => m.Groups[1].Value + "<is><t>" + kvp.Value + "</t></is>");
                                }
                            }
                        }
                    }
                }


            }
            catch (Exception)
            {
                // Rethrows unchanged; ExcelImportVaccinationRecords turns it into the format
                // error.
                throw;
            }

            return xmlString;
        }

        [Obsolete("USARE SOLO PER GLI XLS: per gli xlsx richiede che sul client sia installato 'Microsoft Access Database Engine 2010 Redistributable' (o MS Office).")]
        private static string ExcelToXmlByOLEDB(string filenameExcel, string xmlRoot, string xmlNode, out string errorMessage)
        {
            errorMessage = String.Empty;
            string dalXLSdataSet;
            try
            {
                // Called only for .xls here, so the Jet 4.0 string is the one used. HDR=Yes takes
                // the column names from the first row, and IMEX=1 makes the driver read mixed-type
                // columns as text.
                String ConnectionString = Path.GetExtension(filenameExcel).Equals(".xls") ?
                    "provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filenameExcel + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1';"
                    : "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filenameExcel + ";Extended Properties='Excel 12.0;HDR=Yes';";

                DataTable dt = new DataTable(xmlNode);
                using (OleDbConnection cn = new OleDbConnection(ConnectionString))
                {
                    try
                    {
                        using (var adapter = new OleDbDataAdapter())
                        {
                            // Reads the sheet named Sheet1, so a workbook without a sheet of that
                            // name fails here.
                            adapter.SelectCommand = new OleDbCommand("select * from [Sheet1$]", cn);
                            adapter.Fill(dt);
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                foreach (DataColumn column in dt.Columns.Cast<DataColumn>())
                {
                    // Spaces become '_' and '#' becomes '.', so the column names can serve as XML
                    // element names. Example: "Data Vaccino" becomes "Data_Vaccino".
                    column.ColumnName = column.ColumnName.Replace(' ', '_').Replace('#', '.');
                }
                // The DataSet name and the table name become the root and row elements in
                // WriteXml, giving <Elenco_vaccini><VACCINO>…</VACCINO></Elenco_vaccini> with one
                // VACCINO per row.
                var ds = new DataSet(xmlRoot);
                ds.Tables.Add(dt);
                using (StringWriter swriter = new StringWriter())
                {
                    ds.WriteXml(swriter);
                    dalXLSdataSet = swriter.ToString();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return dalXLSdataSet;
        }
        #endregion
    }
}
