/*
 * Routes requests arriving through Notification as an event name, a payload and a custom selector
 * to login, logout, token, type-decoding and document-retrieval code that talks to a remote REST
 * service. The two document calls read fields from the request XML, pass them to ConsumeFSE as
 * URL-segment and query parameters, and convert the JSON reply into XML through lists of
 * SissDocumentLink or SissDocument. Every remote call shares the helper field as the live session:
 * Login must create it before any consume method runs, and Logout drops it. When a reply holds a
 * session-error marker, the caller warns the user, logs out and starts a fresh login with the
 * stored key and secret. A fixed table of document types backs both the comma-separated type
 * filter and the decoding of a type ID.
 */
using DAO.Millewin;
using Elvetia.NORVATEC.Contract;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using Eu.Teltaza.MilleCommons.SISS;
using Eu.Teltaza.MilleCommons.Utility;
using Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using SISS.Interfaces;

namespace SISS
{
    /// <summary>
    /// Holds one session at a time in helper, so one instance serves one operator. The public
    /// consume methods throw "MW_Consume_No_Login_Error" while no session exists.
    /// </summary>
    public class SissCom : SissHelperBase, ISissCom, INorvatecNotification
    {
        /// <summary>
        /// Session object. Null means not logged in. Login creates it only when it is null, and
        /// Logout clears it, so a non-null value is what lets the consume methods run.
        /// </summary>
        private Helper helper;
        /// <summary>
        /// Used only to validate the IDs in an explicit comma-separated list in BuildTypesList. Its
        /// keys are the same IDs that GetSISSDocumentTypes builds, so if a type is added to one and
        /// not the other, the "ALL" result and the explicit filter will disagree.
        /// </summary>
        private Dictionary<int, string> TypesDict = new Dictionary<int, string>() {
            { 1, "REFERTO SPECIALISTICO"},
            { 2, "REFERTO SPECIALISTICO LABORATORIO" },
            { 3, "REFERTO SPECIALISTICO RADIOLOGIA" },
            { 4, "VERBALE PRONTO SOCCORSO" },
            { 5, "LETTERA DIMISSIONE" },
            { 8, "EVALUATION NOTE" },
            { 9, "PATIENT SUMMARY" },
            { 10, "SCHEDA PATOLOGIA" },
            { 11, "VERBALE CONTATTO TELEFONICO" },
            { 12, "ESITO TELECONSULTO" },
            { 13, "REFERTO DI RETE" },
            { 14, "VERBALE DI RACCOLTA DATI SPECIALISTICI DI PATOLOGIA" },
            { 15, "LETTERA DI INVIO" },
            { 16, "CERTIFICAZIONE DI MALATTIA" },
            { 17, "PIANO TERAPEUTICO INDIVIDUALE" },
            { 18, "PIANO RIABILITATIVO" },
            { 19, "SCHEDA DI DIAGNOSI" },
            { 20, "REFERTO DI PROTESICA" },
            { 21, "PIANO DI CONTROLLO DEL DISPOSITIVO" },
            { 24, "REFERTO ANATOMIA PATOLOGICA" },
            { 26, "DOCUMENTO PROGRAMMAZIONE CLINICO ASSISTENZIALE" },
            { 27, "SINTESI CLINICA TERAPIA INTENSIVA" },
            { 28, "DOCUMENTI CITTADINO" },
            { 29, "SINTESI DI ACCESSO IN GUARDIA MEDICA" },
            { 30, "CARTELLA CLINICA" },
            { 31, "PIANO ASSISTENZIALE INDIVIDUALE" },
            { 32, "VALUTAZIONE DI PERCORSO CLINICO" },
            { 38, "DOCUMENTO DI ESENZIONE PER REDDITO" },
            { 39, "DOCUMENTO DI CONSENSO" },
            { 40, "SCHEDA DI ASSISTENZA" },
            { 41, "AGENDA DEL PERCORSO NASCITA" },
            { 43, "SCHEDA DI VACCINAZIONE" },
            { 44, "CERTIFICATO VACCINALE" },
            { 45, "PIANO TERAPEUTICO ELETTRONICO" },
            { 46, "CERTIFICATO DI GUARIGIONE" },
            { 47, "CERTIFICATO DIGITALE COVID19" },
            { 48, "PRIMO BILANCIO DI SALUTE OSTETRICO PRENATALE" },
            { 49, "BILANCIO DI SALUTE OSTETRICO PRENATALE" },
            { 50, "PRIMO BILANCIO DI SALUTE OSTETRICO POSTNATALE" },
            { 51, "BILANCIO DI SALUTE OSTETRICO POSTNATALE" },
            { 52, "NOTA OSTETRICA" }
        };
        /// <summary>
        /// Filled only by the first SISS_LOGIN notification that carries a non-empty value, then
        /// reused by every automatic re-login after a session error. While it is empty, those
        /// re-logins pass an empty key.
        /// </summary>
        private string key = string.Empty;
        /// <summary>
        /// Same lifecycle as key: set once by SISS_LOGIN and reused by the automatic re-logins.
        /// </summary>
        private string secret = string.Empty;
        private System.Threading.Timer timer;
        private string useSystemBrowser;
        /// <summary>
        /// metodo che recupera i tipi SISS dei documenti SISS da restituire ai metodi che decodificano
        /// </summary>
        /// <returns>lista dei tipi</returns>
        private List<SISSDocumentType> GetSISSDocumentTypes()
        {
            // A new list is built on every call, so callers can filter or change it without
            // affecting later lookups.
            List<SISSDocumentType> lSISSrows = new List<SISSDocumentType>();
            lSISSrows.Clear();
            lSISSrows.Add(new SISSDocumentType(1, "REFERTO SPECIALISTICO", "4463", "REFERTO", true));
            lSISSrows.Add(new SISSDocumentType(2, "REFERTO SPECIALISTICO LABORATORIO", "7136", "Referto LAB PDF", true));
            lSISSrows.Add(new SISSDocumentType(3, "REFERTO SPECIALISTICO RADIOLOGIA", "4452", "Referto di radiologia", true));
            lSISSrows.Add(new SISSDocumentType(4, "VERBALE PRONTO SOCCORSO", "3771", "VERBALE PRONTO SOCCORSO", true));
            lSISSrows.Add(new SISSDocumentType(5, "LETTERA DIMISSIONE", "4022", "Lettera Dimissione", true));
            lSISSrows.Add(new SISSDocumentType(8, "EVALUATION NOTE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(9, "PATIENT SUMMARY", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(10, "SCHEDA PATOLOGIA", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(11, "VERBALE CONTATTO TELEFONICO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(12, "ESITO TELECONSULTO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(13, "REFERTO DI RETE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(14, "VERBALE DI RACCOLTA DATI SPECIALISTICI DI PATOLOGIA", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(15, "LETTERA DI INVIO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(16, "CERTIFICAZIONE DI MALATTIA", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(17, "PIANO TERAPEUTICO INDIVIDUALE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(18, "PIANO RIABILITATIVO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(19, "SCHEDA DI DIAGNOSI", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(20, "REFERTO DI PROTESICA", "4463", "REFERTO", true));
            lSISSrows.Add(new SISSDocumentType(21, "PIANO DI CONTROLLO DEL DISPOSITIVO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(24, "REFERTO ANATOMIA PATOLOGICA", "4453", "Referto di anatomia patologica", true));
            lSISSrows.Add(new SISSDocumentType(26, "DOCUMENTO PROGRAMMAZIONE CLINICO ASSISTENZIALE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(27, "SINTESI CLINICA TERAPIA INTENSIVA", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(28, "DOCUMENTI CITTADINO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(29, "SINTESI DI ACCESSO IN GUARDIA MEDICA", "2701", "V.GUARDIA MEDICA", false));
            lSISSrows.Add(new SISSDocumentType(30, "CARTELLA CLINICA", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(31, "PIANO ASSISTENZIALE INDIVIDUALE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(32, "VALUTAZIONE DI PERCORSO CLINICO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(38, "DOCUMENTO DI ESENZIONE PER REDDITO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(39, "DOCUMENTO DI CONSENSO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(40, "SCHEDA DI ASSISTENZA", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(41, "AGENDA DEL PERCORSO NASCITA", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(43, "SCHEDA DI VACCINAZIONE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(44, "CERTIFICATO VACCINALE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(45, "PIANO TERAPEUTICO ELETTRONICO", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(46, "CERTIFICATO DI GUARIGIONE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(47, "CERTIFICATO DIGITALE COVID19", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(48, "PRIMO BILANCIO DI SALUTE OSTETRICO PRENATALE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(49, "BILANCIO DI SALUTE OSTETRICO PRENATALE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(50, "PRIMO BILANCIO DI SALUTE OSTETRICO POSTNATALE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(51, "BILANCIO DI SALUTE OSTETRICO POSTNATALE", "4463", "REFERTO", false));
            lSISSrows.Add(new SISSDocumentType(52, "NOTA OSTETRICA", "4463", "REFERTO", false));
            return lSISSrows;
        }

        /// <summary>
        /// Replaced on every Login call and passed back in unchanged when a re-login follows a
        /// session error.
        /// </summary>
        public IMillewin Millewin { get; private set; }

        /// <summary>
        /// metodo che costruisce la lista degli id tipo SISS dei documenti SISS da restituire
        /// </summary>
        /// <returns>la lista dei tipi sotto forma di stringa unica, i tipi sono elencati separati da virgola</returns>
        private string BuildTypesList(string sTypes)
        {
            // "ALL" takes every entry's SISSId and "REF" takes only the entries whose RefType is
            // set. Any other text is read as explicit IDs and checked against TypesDict.
            List<SISSDocumentType> lSISSrows = GetSISSDocumentTypes();
            List<int> lMWInserimento = null;
            StringBuilder sbTypes = new StringBuilder();
            if (sTypes == "ALL")
            {
                lMWInserimento = lSISSrows.Select(oType => oType.SISSId).ToList();
            }
            else if (sTypes == "REF")
            {
                lMWInserimento = lSISSrows.Where(oType => oType.RefType).ToList().Select(oType => oType.SISSId).ToList();
            }
            else
            {
                lMWInserimento = new List<int>();
                // The input is split on commas, and each piece is kept only if it parses as an
                // integer and is a TypesDict key. Order and duplicates are preserved. Example: "3,
                // x,7,9,9" gives 3 (int.TryParse accepts the surrounding spaces), skips x (not a
                // number) and 7 (not a key), then keeps 9 twice, so the result is "3,9,9". An
                // empty input yields an empty string.
                List<string> lTypesList = sTypes.Split(',').ToList();
                foreach (string sType in lTypesList)
                {
                    int nKey;
                    if (int.TryParse(sType, out nKey) && TypesDict.Keys.Contains(nKey))
                    {
                        lMWInserimento.Add(nKey);
                    }
                }
            }
            if (lMWInserimento != null)
            {
                foreach (int nType in lMWInserimento)
                {
                    // A comma is added before every element except the first, so the result has no
                    // leading or trailing separator.
                    if (sbTypes.Length > 0)
                    {
                        sbTypes.Append(",");
                    }
                    sbTypes.Append(string.Format("{0}", nType));
                }
            }
            return sbTypes.ToString();
        }

        /// <summary>
        /// metodo che decodifica dall'id test del SISS verso l'id test MW associato
        /// </summary>
        /// <param name="sIDSISS">ID del referto SISS</param>
        /// <returns>la decodifica del tipo (es. REFERTO_SPECIALISTICO - REF)</returns>
        private string GetSISSDocumentType(string sIDSISS)
        {
            List<SISSDocumentType> lSISSrows = GetSISSDocumentTypes();
            int nIDSISS = 0;
            bool bResult = false;
            SISSDocumentType theType = null;
            // A non-numeric ID, or a number with no table entry such as "6" or "7", falls back to
            // the entry with SISSId 1, so the method always returns a value.
            if (int.TryParse(sIDSISS, out nIDSISS))
            {
                theType = lSISSrows.Find(oType => oType.SISSId == nIDSISS);
                if (theType != null)
                {
                    bResult = true;
                }
            }
            if (!bResult)
            {
                theType = lSISSrows.Find(oType => oType.SISSId == 1);
            }
            // The reply joins three fields with '|', in the order MWId, SISSDescription,
            // MWDescription. Callers split it on '|' by position, so that order must not change.
            return theType.MWId + "|" + theType.SISSDescription + "|" + theType.MWDescription;
        }

        /// <summary>
        /// metodo che sfrutta il JSON restituito dalla usa di ConsumeFSE per ritornare XML comprensibile all'adapter (REQUEST e jsDocumenti chiamato per il json)
        /// </summary>
        /// <param name="sXMLMWRequest">stringa XML che contiene: idCittadino, DataRefertazione, DataRefertazioneA, TipiDocumento</param>
        /// <returns>XML di documenti fascicolo adatto ai jsDocumenti</returns>
        public string ConsultaDocumentiFascicolo(string sXMLMWRequest)
        {
            string sResult = "";

            XmlDocument xdRequest = new XmlDocument();
            // Each of the four XPath nodes must be present. SelectSingleNode returns null for a
            // missing node, and reading InnerText from it throws.
            xdRequest.LoadXml(sXMLMWRequest);
            string sCodiceFiscale = xdRequest.SelectSingleNode("/richiestaConsultaDocumentiFascicolo/cittadino/idCittadino").InnerText.ToString();
            // Hyphens are stripped from the dates, so "2017-10-18" is sent as "20171018". Dates
            // that arrive in another layout pass through with only their hyphens removed.
            string sDatainizio = xdRequest.SelectSingleNode("/richiestaConsultaDocumentiFascicolo/Filtro/DataRefertazione").InnerText.ToString().Replace("-", "");
            string sDataFine = xdRequest.SelectSingleNode("/richiestaConsultaDocumentiFascicolo/Filtro/DataRefertazioneA").InnerText.ToString().Replace("-", "");
            string sTipi = xdRequest.SelectSingleNode("/richiestaConsultaDocumentiFascicolo/Filtro/TipiDocumento").InnerText.ToString();
            // The XML route always sends these fixed values for reason and assignment. Only the
            // six-argument overload lets a caller choose them.
            string sMotivazione = "TREA";
            string sIncarico = "TRUE";

            // The reply can be the service's JSON, the text of an exception, or an empty string
            // after the authorization warning. Whatever it is goes to FromJSON as it stands.
            sResult = ConsultaDocumentiFascicolo(sCodiceFiscale, sDatainizio, sDataFine, sTipi, sIncarico, sMotivazione);

            List<SissDocumentLink> lDocsList = new List<SissDocumentLink>();
            lDocsList.FromJSON(sResult);
            return lDocsList.ToXML();
        }
        
        /// <summary>
        /// metodo che invoca la API di gestione ConsultaDocumentiFascicolo
        /// </summary>
        /// <param name="sCodiceFiscale">codice fiscale del cittadino</param>
        /// <param name="sDatainizio">inizio del periodo</param>
        /// <param name="sDataFine">termine del periodo</param>
        /// <param name="sTipi">lista dei tipi, separati da virgola</param>
        /// <param name="sIncarico">TRUE</param>
        /// <param name="sMotivazione">TREA</param>
        /// <returns>JSON con lista dei documenti</returns>
        public string ConsultaDocumentiFascicolo(string sCodiceFiscale, string sDatainizio, string sDataFine, string sTipi = "ALL", string sIncarico = "TRUE", string sMotivazione = "TREA")
        {
            string sNS = "ConsultaDocumentiFascicolo";
            // The {codicefiscale} placeholder is filled by the UrlSegment parameter of the same
            // name. The other parameters become query-string values.
            string sAPI = "c/operatori.siss/fsenc/v1.0/documenti/{codicefiscale}/indice";
            // With no live session the method throws instead of calling the service. ConsumeFSE
            // also needs helper to fetch a token.
            if (helper != null)

            {
                string sResult = string.Empty;
                // The type selector is expanded first, so "ALL", "REF" or an explicit list all
                // reach the service as plain comma-separated IDs.
                string sTipiList = BuildTypesList(sTipi);

                List<restsharpParameter> lParams = new List<restsharpParameter>();
                lParams.Add(new restsharpParameter { Name = "codicefiscale", Type = ParameterType.UrlSegment, Value = sCodiceFiscale });
                lParams.Add(new restsharpParameter { Name = "datainizio", Type = ParameterType.QueryString, Value = sDatainizio });
                lParams.Add(new restsharpParameter { Name = "datafine", Type = ParameterType.QueryString, Value = sDataFine });
                lParams.Add(new restsharpParameter { Name = "motivazione", Type = ParameterType.QueryString, Value = sMotivazione });
                lParams.Add(new restsharpParameter { Name = "incarico", Type = ParameterType.QueryString, Value = sIncarico });
                lParams.Add(new restsharpParameter { Name = "tipi", Type = ParameterType.QueryString, Value = sTipiList });

                sResult = this.ConsumeFSE(lParams, sAPI, sNS);

                // Both marker codes are handled as a broken session. If the helper still holds a
                // token response, the user is warned, the session is torn down and a new login
                // opens the authentication URL. The raw error reply is returned, so the current
                // request produces no documents.
                if (sResult.Contains("KONX010011") || sResult.Contains("DCC3000004")) //se la risposta contiene il codice KONX010011
                {
                    if (helper?.tokenResponse != null)
                    {
                        TopMostMessageBox.Show(
                            "ATTENZIONE!\r\nSi è verificato un problema di connessione con l’integrazione regionale, è necessario effettuare l'autenticazione col SISS",
                            "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        Logout();
                        helper = null;
                        // Login builds a new helper only when helper is null, which Logout
                        // guarantees. It reuses the key and secret fields saved by SISS_LOGIN.
                        Login(key, secret, Millewin);
                        return sResult;
                    }
                }

                // This marker is handled differently from the session error: after the warning the
                // reply is replaced with an empty string, so no error text is passed on to the
                // JSON conversion.
                if (sResult.Contains("EA0012"))
                {
                    TopMostMessageBox.Show($"ATTENZIONE!\r\nAccesso non autorizzato. Il cittadino non ha autorizzato l'accesso al FSE", "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    sResult = "";
                }

                return sResult;
            }
            else throw new Exception("MW_Consume_No_Login_Error");
        }

        /// <summary>
        /// metodo che coi dati necessari alla datastream richiede il JSON e lo trasforma in XML per l'adapter
        /// </summary>
        /// <param name="sXMLMWRequest">uri: URI restituito dalla chiamata a ConsultaDocumentiFascicolo</param>
        /// <returns>xml per l'adapter, es: body: testo del documento - formato: formato di qui sopra</returns>
        public string VisualizzaTestoReferto(string sXMLMWRequest)
        {

            string sResult = "";

            XmlDocument xdRequest = new XmlDocument();
            xdRequest.LoadXml(sXMLMWRequest);
            // Both nodes must be present, for the same reason as in ConsultaDocumentiFascicolo.
            // linkReferto carries a URI taken from an earlier document-list reply.
            string sCodiceFiscale = xdRequest.SelectSingleNode("/richiestaVisualizzaTestoReferto/codiceFiscale").InnerText.ToString();
            string sURI = xdRequest.SelectSingleNode("/richiestaVisualizzaTestoReferto/linkReferto").InnerText.ToString();
            string sMotivazione = "TREA";
            string sIncarico = "TRUE";

            // The single-argument call always uses the fixed reason and assignment values from the
            // lines above.
            sResult = VisualizzaTestoReferto(sCodiceFiscale, sURI, sIncarico, sMotivazione);

            List<SissDocument> loDocs = new List<SissDocument>();
            loDocs.FromJSON(sResult);
            return loDocs.ToXML();
        }

        /// <summary>
        /// metodo che invoca la API di gestione VisualizzaTestoReferto
        /// </summary> 
        /// <param name="sCodiceFiscale">codice fiscale</param>
        /// <param name="sURI">URI concordato in ConsultaDocumentiFascicolo</param>
        /// <param name="sIncarico">TRUE</param>
        /// <param name="sMotivazione">TREA</param>
        /// <returns>JSON del referto restituito dal SISS</returns>
        public string VisualizzaTestoReferto(string sCodiceFiscale, string sURI, string sIncarico = "TRUE", string sMotivazione = "TREA")
        {
            string sNS = "VisualizzaTestoReferto";
            string sAPI = "c/operatori.siss/fsenc/v1.0/documenti/{codicefiscale}";

            if (helper != null)
            {
                string sResult = string.Empty;

                List<restsharpParameter> lParams = new List<restsharpParameter>();
                lParams.Add(new restsharpParameter { Name = "codicefiscale", Type = ParameterType.UrlSegment, Value = sCodiceFiscale });
                // The document is chosen by the uri query value, not by a path segment. Only the
                // tax-code segment goes into the URL template.
                lParams.Add(new restsharpParameter { Name = "uri", Type = ParameterType.QueryString, Value = sURI });
                lParams.Add(new restsharpParameter { Name = "motivazione", Type = ParameterType.QueryString, Value = sMotivazione });
                lParams.Add(new restsharpParameter { Name = "incarico", Type = ParameterType.QueryString, Value = sIncarico });

                sResult = this.ConsumeFSE(lParams, sAPI, sNS);

                // Same session-error handling as the document list: warn, log out, log in again,
                // and return the raw error reply.
                if (sResult.Contains("KONX010011") || sResult.Contains("DCC3000004")) //se la risposta contiene il codice KONX010011
                {
                    if (helper?.tokenResponse != null)
                    {
                        TopMostMessageBox.Show(
                            "ATTENZIONE!\r\nSi è verificato un problema di connessione con l’integrazione regionale, è necessario effettuare l'autenticazione col SISS",
                            "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        Logout();
                        helper = null;
                        Login(key, secret, Millewin);
                        return sResult;
                    }
                }

                // A reply containing this phrase is shown to the user as it stands. Any other
                // reply goes through GetErrorFromJSON, and a message is shown only if an error
                // text is found. In every case the reply is returned unchanged, so the caller
                // still converts it.
                if (sResult.Contains("Si consiglia di riprovare."))
                {
                    TopMostMessageBox.Show(sResult, "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    string sError = SissTools.GetErrorFromJSON(sResult);
                    if (!string.IsNullOrEmpty(sError))
                    {
                        // A "service not available" error text is shown on its own. Other errors
                        // are shown with an explanatory prefix.
                        if (sError.Contains("Servizio non disponibile."))
                        {
                            TopMostMessageBox.Show(sError, "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            TopMostMessageBox.Show($"ATTENZIONE!\r\nLa richiesta ha generato il seguente errore:\r\n\r\n{sError}", "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                return sResult;
            }
            else throw new Exception("MW_Consume_No_Login_Error");
        }

        /// <summary>
        /// metodo che invoca i metodi del modulo SISS per l'invocazione dei vari endpoints di SISS
        /// </summary>
        /// <param name="lParams">lista dei parametri da iniettare nella chiamata</param>
        /// <param name="sBaseURL">Template del percorso dell'endpoint del SISS</param>
        /// <param name="sAction">nome dell'azione invocata</param>
        /// <returns>il testo restituito dal servizio invocato</returns>
        private string ConsumeFSE(List<restsharpParameter> lParams, string sBaseURL, string sAction)
        {
            //Utilizzo eventuale modalità di test per il SISS
            string sResult = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("SISS", sAction, true, 2);
            // A non-empty forced exchange file replaces the network call entirely. In that mode no
            // token is requested and no request is sent.
            if (!string.IsNullOrEmpty(sResult))
			{
                // For the two document actions the file is treated as a wrapper, and its "body"
                // property is unwrapped when it is not blank. For other actions, or when body is
                // missing or blank, the whole file text is the reply.
                if (new List<string>() { "ConsultaDocumentiFascicolo", "VisualizzaTestoReferto" }.Contains(sAction))
				{
                    string sBody = JsonConvert.DeserializeObject<dynamic>(sResult)?.body ?? "";
                    if (!string.IsNullOrWhiteSpace(sBody)) sResult = sBody;
                }
            }
            else
            {
                //Controllo always on del token di connessione
                string sToken = helper.GetToken();

                try
                {
                    // The request is always a GET with JWT authentication.
                    sResult = Helper.Send(sBaseURL, Method.Get, lParams, authenticationType.jwt, sToken, string.Empty, string.Empty, sAction);
                }
                catch (Exception ex)
                {
                    // An exception becomes the reply text with the "SERVER_ERROR: " prefix
                    // removed. This lets the callers' marker checks and error display work on
                    // failures as well as on normal replies.
                    sResult = ex.Message.Replace("SERVER_ERROR: ", "");
                }
            }
            return sResult;
        }

        /// <summary>
        /// metodo "storico" per invocare i servizi Regionali attraverso il metodo SOAP
        /// </summary>
        /// <param name="soapMessage">XML che viene passato dal jsSiss</param>
        /// <returns>XML generato dall'invocazione</returns>
        public string Consume(string soapMessage)
        {
            string sResult = string.Empty;
            // Requires a live session, like the REST methods. The payload is passed on unchanged
            // together with the current token and the configured base URL.
            if (helper != null)
            {
                //Conversione della stringa obbligatoria del credenziale per il LOG
                DelegateLogHelper logger = DaoTools.GetLogHelper("SISS", null);

                //Controllo always on del token di connessione
                string sToken = helper.GetToken();
                // The base URL is read from the "mw_gate" / "SISS_base_url" setting. It is null
                // when the setting is absent.
                string sRESTService = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SISS_base_url")?.ToString();

                //jdoc,mdoc
                sResult = Eu.Teltaza.MilleCommons.SISS.SissHelperBase.ConsumeBase(soapMessage, sToken, sRESTService, logger);

                // Only KONX010011 starts the re-login on this path. The REST methods also react to
                // DCC3000004. The reply is returned whether or not a re-login happened.
                if (sResult.Contains("KONX010011")) //se la risposta contiene il codice KONX010011
                {
                    if (helper?.tokenResponse != null)
                    {
                        TopMostMessageBox.Show(
                            "ATTENZIONE!\r\nSi è verificato un problema di connessione con l’integrazione regionale, è necessario effettuare l'autenticazione col SISS",
                            "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        Logout();
                        helper = null;
                        Login(key, secret, Millewin);
                    }
                }
                return sResult;
            }
            else throw new Exception("MW_Consume_No_Login_Error");
        }

        /// <summary>
        /// metodo di login al SISS
        /// </summary>
        /// <param name="key">Chiave personale</param>
        /// <param name="secret">Password</param>
        /// <returns>URL di autenticazione, oppure stringa vuota se già collegato</returns>
        public string Login(string key, string secret, IMillewin dataManager)
        {
            // The data manager is stored even when a session already exists, so the latest
            // caller's instance is the one used by later re-logins.
            Millewin = dataManager;
            if (helper == null)
            {
                // These key and secret are the parameters, which hide the fields of the same name.
                // This call does not store them, so automatic re-logins depend on SISS_LOGIN
                // having filled the fields.
                helper = new Helper(key, secret);

                // The authentication URL is handed to Process.Start so the shell opens it. The
                // same URL is also returned, so the caller can show or track it.
                System.Diagnostics.Process.Start(helper.GetAuthenticationUrl());

                return helper.GetAuthenticationUrl();
            }
            // An empty string means a session already existed and no new authentication was
            // started.
            return string.Empty;
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            // Expects the sender to be a Form whose first control is a WebBrowser with the target
            // URL stored as a string in its Tag.
            Form par_form = (Form)sender;
            WebBrowser oWB = (WebBrowser)par_form.Controls[0];
            oWB.Navigate((string)oWB.Tag);
        }

        /// <summary>
        /// metodo di logout dal SISS
        /// </summary>
        public void Logout()
        {
            // Requires a live helper. It ends the operator session, revokes the token, clears the
            // token response, and finally drops the helper so the class reports logged out.
            helper.LogoutOperatore();
            helper.RevokeToken();
            helper.tokenResponse = null;
            helper = null;
        }

        public string GetToken()
        {
            // Delegates to the live session, so it requires a prior Login.
            return helper.GetToken();
        }

        /// <summary>
        /// metodo di interfaccia con jsSiss per la gestione di tutte le richieste
        /// </summary>
        /// <param name="evento">evento</param>
        /// <param name="datiXml">xml - spesso non formato bene</param>
        /// <param name="custom">altro campo per la gestione degli eventi</param>
        /// <returns>stringa</returns>
        public string Notification(string evento, string datiXml, string custom)
        {
            string sResult = string.Empty;

            switch (evento)
            {
                // datiXml goes straight to the ID parser, so anything other than a bare number
                // (including an XML envelope) falls back to type 1. The event returns an empty
                // string unless custom is "TipoAccertamento".
                case "SISS_DECODE":
                {   
                    /* la richiesta ha la forma
                     * 
                     * <richiestaDecodificaReferto data="18/10/2017" cF="..."><codEvento>3771</codEvento></richiestaDecodificaReferto>
                     * 
                     * 3771 è l'id del documento firmato
                     * 
                     * la risposta deve essere formattata
                     * 
                     * ID MW   /   Descrizione MW   /   tipo MW
                     * 
                     * gestire default di emergenza
                     */

                    if (custom == "TipoAccertamento") sResult = GetSISSDocumentType(datiXml);
                    break;
                }
                case "SISS_LOGIN":
                {
                    //chiave e segreto SISS - indicazione JS layer per chiave e segreto
                    //chiave e segreto variano a seconda dell'ambiente
                    
                    if (string.IsNullOrEmpty(key)) key = datiXml.Split('|')[0];
                    // The payload is expected as "key|secret". Values already stored are kept, so
                    // a later login with different credentials reuses the first pair.
                    if (string.IsNullOrEmpty(secret)) secret = datiXml.Split('|')[1];
                    sResult = Login(key, secret, Millewin);
                    break;
                }
                case "SISS_LOGOUT":
                {
                    // When the regional "SISS_bypass_logout" setting equals "yes", the user must
                    // confirm before logging out. With any other value the logout runs without
                    // asking. Either way the reply is empty.
                    if ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_bypass_logout", "030") == "yes")
                    {
                        if (MessageBox.Show("Vuoi effettuare il logout?", "Attenzione", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                            Logout();
                        }
                    }
                    else {
                        Logout();
                    }
                    sResult = string.Empty;
                    break;
                }
                case "SISS_CONSUME":
                {
                    //notiSISS.js:Notification ("SISS_CONSUME" ,xml della busta da inviare ,"")

                    // comanda di richiesta documenti fascicolo dal cittadino
                    // prima invocazione dopo il login
                    switch (custom)
                    {
                        // Several legacy selector names map to the same document-list call. They
                        // all expect the richiestaConsultaDocumentiFascicolo XML in datiXml.
                        case "SARR_lista":
                        case "SARCPR_lista":
                        case "Tsiss_frm.v_elenco_invia_request()":
                        case "ConsultaDocumentiFascicolo":
                        {
                            sResult = ConsultaDocumentiFascicolo(datiXml);
                            break;
                        }
                        // Here datiXml is the type selector itself ("ALL", "REF" or "3,9") rather
                        // than XML. The reply is the comma-separated ID list.
                        case "ElencoTipiAccertamentoSISS":
                        {
                            sResult = BuildTypesList(datiXml);
                            break;
                        }
                        // Legacy aliases for fetching one document. datiXml must hold the
                        // richiestaVisualizzaTestoReferto XML.
                        case "SARR":
                        case "SARCPR":
                        case "Tsiss_frm.v_servizio_asl_invia_request()":
                        case "VisualizzaTestoReferto":
                        {
                            sResult = VisualizzaTestoReferto(datiXml);
                            break;
                        }
                        case "DecodificaTipoAccertamentoSISS":
                        {
                            sResult = GetSISSDocumentType(datiXml);
                            break;
                        }
                        // Without a helper the reply is "KO". Otherwise the reply is the name of
                        // the loginStatus value reported by the helper.
                        case "GetStatus":
                        {
                            if (helper == null)
                            {
                                sResult = "KO";
                                break;
                            }
                            loginStatus status = helper.LoginStatus();
                            sResult = "";
							if (status == loginStatus.completed)
                            {
                                sResult = "OK";
                            }
                            else
                            {
                                sResult = "KO";
                            }
                            sResult = status.ToString();
                            break;
                        }
                        // Any other selector sends datiXml through the older Consume path, with no
                        // conversion.
                        default:
                        {
                            sResult = Consume(datiXml);
                            break;
                        }
                    }
                    break;
                }
                // Returns the current session token for direct calls from the calling layer, which
                // requires a prior login.
                case "SISS_TOKEN":
                {
                    // token di connessione per invocazioni dirette dal JS layer
                    sResult = GetToken();
                    break;
                }
                // Unknown events are answered with an empty string.
                default:
                {
                    sResult = string.Empty;
                    break;
                }
            }

            // When this regional flag is on, every reply is prefixed with the login status and a
            // '|' separator, for example "completed|OK". Without a live helper, for example after
            // a logout, the status is reported as KO.
            if(Utility.GenericUtils.string2logic(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_check_connection_status", "030")?.ToString() ?? ""))
            {
                sResult = $"{helper?.LoginStatus().ToString() ?? "KO"}|{sResult}";
            }

            return sResult;
        }
    }

    /// <summary>
    /// One retrieved document as converted from the JSON reply. GetFields and GetFieldValue expose
    /// its columns by name for the XML conversion.
    /// </summary>
    public class SissDocument
    {
        public string id_documento { get; set; }
        public string testo_documento { get; set; }
        public string formato { get; set; }
        public string rda { get; set; }

        /// <summary>
        /// Column names in the order used for output. They match the lowercase case labels in
        /// GetFieldValue.
        /// </summary>
        public static List<string> GetFields()
        {
            return new List<string> {
                "id_documento",
                "testo_documento",
                "formato",
                "rda"
            };
        }

        public string GetFieldValue(string sFieldName)
        {
            string sResult = "";
            // The lookup lowercases the name, so "Formato" and "FORMATO" both match. An unknown
            // name returns an empty string, and a null name throws.
            switch (sFieldName.ToLower())
            {
                case "id_documento":
                    sResult = id_documento;
                    break;
                case "testo_documento":
                    sResult = testo_documento;
                    break;
                case "formato":
                    sResult = formato;
                    break;
                case "rda":
                    sResult = rda;
                    break;
                default:
                    sResult = "";
                    break;
            }
            return sResult;
        }

        public SissDocument(string sIDDocumento, string sTestoDocumento, string sFormato, string sRDA)
        {
            this.id_documento = sIDDocumento;
            this.testo_documento = sTestoDocumento;
            this.formato = sFormato;
            this.rda = sRDA;
        }
    }

    /// <summary>
    /// classe che modella il singolo documento del JSON lato SISS
    /// </summary>
    public class SissDocumentLink
    {
        /// <summary>
        /// spesso URI 
        /// </summary>
        public string URI { get; set; }

        /// <summary>
        /// data del documento
        /// </summary>
        public string data_ora { get; set; }

        /// <summary>
        /// tipologia del documento
        /// </summary>
        public string tipologia { get; set; }

        /// <summary>
        /// formato del documento
        /// </summary>
        public string formato { get; set; }

        /// <summary>
        /// codice di prestazione erogata
        /// </summary>
        public string codice_prestazione { get; set; }

        /// <summary>
        /// codice di prestazione erogata: risulta vuoto, probabilmente è lo stesso di codice_prestazione, probabilmente è il codice di prestazione del MW
        /// </summary>
        public string NRE { get; set; }

        /// <summary>
        /// descrizione del documento
        /// </summary>
        public string descrizione { get; set; }

        /// <summary>
        /// ente erogatore
        /// </summary>
        public string ente_erogatore { get; set; }

        /// <summary>
        /// metodo che ritorna i nomi che sono i campi della classe che rappresenta la tabella
        /// </summary>
        /// <returns>lista delle colonne della tabella</returns>
        public static List<string> GetFields()
        {
            // Two names differ in case from their properties: "uri" for URI and "NRE" for NRE.
            // GetFieldValue still resolves both because it lowercases its input.
            return new List<string> {
                "uri",
                "data_ora",
                "tipologia",
                "formato",
                "codice_prestazione",
                "NRE",
                "descrizione",
                "ente_erogatore"
            };
        }

        /// <summary>
        /// metodo che ritorna il valore di una colonna della riga della tabella
        /// </summary>
        /// <param name="sFieldName">colonna</param>
        /// <returns>valore dato</returns>
        public string GetFieldValue(string sFieldName)
        {
            string sResult = "";
            // Case-insensitive lookup. For example, "NRE" becomes "nre" and returns the NRE
            // property. Unknown names return an empty string, and a null name throws.
            switch (sFieldName.ToLower())
            {
                case "uri":
                    sResult = URI;
                    break;
                case "data_ora":
                    sResult = data_ora;
                    break;
                case "tipologia":
                    sResult = tipologia;
                    break;
                case "formato":
                    sResult = formato;
                    break;
                case "codice_prestazione":
                    sResult = codice_prestazione;
                    break;
                case "nre":
                    sResult = NRE;
                    break;
                case "descrizione":
                    sResult = descrizione;
                    break;
                case "ente_erogatore":
                    sResult = ente_erogatore;
                    break;
                default:
                    sResult = "";
                    break;
            }
            return sResult;
        }

        /// <summary>
        /// Values are assigned one to one in parameter order. The order of the columns produced
        /// comes from GetFields, not from this constructor.
        /// </summary>
        public SissDocumentLink(string sURI, string sDataOra, string sTipologia, string sFormato, string sCodicePrestazione, string sNRE, string sDescrizione, string sEnteErogatore)
        {
            this.URI = sURI;
            this.data_ora = sDataOra;
            this.tipologia = sTipologia;
            this.formato = sFormato;
            this.codice_prestazione = sCodicePrestazione;
            this.NRE = sNRE;
            this.descrizione = sDescrizione;
            this.ente_erogatore = sEnteErogatore;
        }
    }
}
