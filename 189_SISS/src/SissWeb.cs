/*
 * Connects the host application's notification events to the regional SISS services. Notification
 * routes each event name and custom subtype to a method: querying a citizen's document index,
 * fetching a report, decoding or listing document types, or forwarding a raw SOAP message. Every
 * network call uses the single helper instance, which the login methods create and the logout
 * methods discard. While the helper is null, the consuming methods throw
 * "MW_Consume_No_Login_Error". REST requests go through ConsumeFSE and SOAP requests through
 * ConsumeBase. When a response contains specific error codes and a token response is held, the
 * session is dropped and a new login is started with the stored key and secret.
 */
using DAO;
using Eu.Teltaza.MilleCommons.SISS;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using SISS.Interfaces;
using SISS.jsonResponse;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace SISS
{
    /// <summary>
    /// Calls must follow login order: Login, webLogin, webGetToken or WebConsume put a helper in
    /// place before the consuming methods can run. Logout, GetToken, Getlogincompleted and
    /// GetResultResponse dereference the helper directly, so they throw NullReferenceException when
    /// no login has happened.
    /// </summary>
    public class SissWeb : Interfaces.ISissCom, INorvatecNotification
    {
        /// <summary>
        /// The session object for all SISS calls, and null when not logged in. Login, webLogin,
        /// webGetToken and WebConsume create it only when it is null. Logout, webLogout and the
        /// re-login branches set it back to null.
        /// </summary>
        private Helper helper;
        #region Document types mapping
        /// <summary>
        /// Used only by BuildTypesList to accept explicit numeric ids. Its keys match the ids in
        /// GetSISSDocumentTypes one for one. When a type is added in one place, add it in the other
        /// too, because an id missing here is dropped from explicit lists without any error.
        /// </summary>
        private Dictionary<int, string> TypesDict = new Dictionary<int, string>
        {
            { 1, "REFERTO SPECIALISTICO" },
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
        /// Returns a new list on every call, so callers can search or filter it without affecting
        /// one another. Seven entries (ids 1 to 5, 20 and 24) pass true as the last constructor
        /// argument; every other entry passes false.
        /// </summary>
        private List<SISSDocumentType> GetSISSDocumentTypes()
        {
            List<SISSDocumentType> DocTypes = new List<SISSDocumentType>();

            DocTypes.Clear();

            DocTypes.Add(new SISSDocumentType(1, "REFERTO SPECIALISTICO", "4463", "REFERTO", true));
            DocTypes.Add(new SISSDocumentType(2, "REFERTO SPECIALISTICO LABORATORIO", "7136", "Referto LAB PDF", true));
            DocTypes.Add(new SISSDocumentType(3, "REFERTO SPECIALISTICO RADIOLOGIA", "4452", "Referto di radiologia", true));
            DocTypes.Add(new SISSDocumentType(4, "VERBALE PRONTO SOCCORSO", "3771", "VERBALE PRONTO SOCCORSO", true));
            DocTypes.Add(new SISSDocumentType(5, "LETTERA DIMISSIONE", "4022", "Lettera Dimissione", true));
            DocTypes.Add(new SISSDocumentType(8, "EVALUATION NOTE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(9, "PATIENT SUMMARY", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(10, "SCHEDA PATOLOGIA", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(11, "VERBALE CONTATTO TELEFONICO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(12, "ESITO TELECONSULTO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(13, "REFERTO DI RETE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(14, "VERBALE DI RACCOLTA DATI SPECIALISTICI DI PATOLOGIA", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(15, "LETTERA DI INVIO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(16, "CERTIFICAZIONE DI MALATTIA", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(17, "PIANO TERAPEUTICO INDIVIDUALE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(18, "PIANO RIABILITATIVO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(19, "SCHEDA DI DIAGNOSI", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(20, "REFERTO DI PROTESICA", "4463", "REFERTO", true));
            DocTypes.Add(new SISSDocumentType(21, "PIANO DI CONTROLLO DEL DISPOSITIVO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(24, "REFERTO ANATOMIA PATOLOGICA", "4453", "Referto di anatomia patologica", true));
            DocTypes.Add(new SISSDocumentType(26, "DOCUMENTO PROGRAMMAZIONE CLINICO ASSISTENZIALE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(27, "SINTESI CLINICA TERAPIA INTENSIVA", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(28, "DOCUMENTI CITTADINO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(29, "SINTESI DI ACCESSO IN GUARDIA MEDICA", "2701", "V.GUARDIA MEDICA", false));
            DocTypes.Add(new SISSDocumentType(30, "CARTELLA CLINICA", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(31, "PIANO ASSISTENZIALE INDIVIDUALE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(32, "VALUTAZIONE DI PERCORSO CLINICO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(38, "DOCUMENTO DI ESENZIONE PER REDDITO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(39, "DOCUMENTO DI CONSENSO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(40, "SCHEDA DI ASSISTENZA", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(41, "AGENDA DEL PERCORSO NASCITA", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(43, "SCHEDA DI VACCINAZIONE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(44, "CERTIFICATO VACCINALE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(45, "PIANO TERAPEUTICO ELETTRONICO", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(46, "CERTIFICATO DI GUARIGIONE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(47, "CERTIFICATO DIGITALE COVID19", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(48, "PRIMO BILANCIO DI SALUTE OSTETRICO PRENATALE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(49, "BILANCIO DI SALUTE OSTETRICO PRENATALE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(50, "PRIMO BILANCIO DI SALUTE OSTETRICO POSTNATALE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(51, "BILANCIO DI SALUTE OSTETRICO POSTNATALE", "4463", "REFERTO", false));
            DocTypes.Add(new SISSDocumentType(52, "NOTA OSTETRICA", "4463", "REFERTO", false));

            return DocTypes;
        }

        /// <summary>
        /// Turns a selector into a comma-separated list of SISS ids, with no spaces and no trailing
        /// comma. "ALL" yields every table id in table order: "1,2,3,4,5,8,...,52". "REF" keeps
        /// only the entries whose RefType is true. Both keywords are case-sensitive, so "all" is
        /// parsed as a list instead.
        /// </summary>
        private string BuildTypesList(string sTypes)
        {
            List<SISSDocumentType> DocTypes = GetSISSDocumentTypes();
            List<int> lstSISSDocumentTypes = null;
            StringBuilder sSISSDocumentTypes = new StringBuilder();

            if (sTypes == "ALL")
            {
                lstSISSDocumentTypes = DocTypes.Select(oType => oType.SISSId).ToList();
            }
            else if (sTypes == "REF")
            {
                lstSISSDocumentTypes = DocTypes.Where(oType => oType.RefType == true).ToList().Select(oType => oType.SISSId).ToList();
            }
            else
            {
                // Explicit lists keep their input order and any duplicates. Items that fail
                // int.TryParse are skipped, as are numbers that are not TypesDict keys. For
                // example, "3,abc,7,3" yields "3,3": "abc" does not parse and 7 is not a key. An
                // empty selector yields "". A null selector throws at Split.
                lstSISSDocumentTypes = new List<int>();
                List<string> lstStringTypes = sTypes.Split(',').ToList();
                foreach (string sType in lstStringTypes)
                {
                    int nType = 0;
                    // With the default integer style, int.TryParse accepts surrounding whitespace,
                    // so " 3" is still read as 3.
                    if (int.TryParse(sType, out nType))
                    {
                        if (TypesDict.Keys.Contains(nType))
                        {
                            lstSISSDocumentTypes.Add(nType);
                        }
                    }
                }
            }

            if (lstSISSDocumentTypes != null)
            {
                foreach (int nType in lstSISSDocumentTypes)
                {
                    // A comma goes before every id except the first, so a single id such as 5
                    // comes out as "5".
                    if (sSISSDocumentTypes.Length > 0)
                    {
                        sSISSDocumentTypes.Append(",");
                    }
                    sSISSDocumentTypes.Append(string.Format("{0}", nType));
                }
            }

            return sSISSDocumentTypes.ToString();
        }

        /// <summary>
        /// Returns "MWId|SISSDescription|MWDescription" for the given SISS id. The Notification
        /// callers hand this string straight back to the host.
        /// </summary>
        private string GetSISSDocumentType(string sIDSISS)
        {
            List<SISSDocumentType> DocTypes = GetSISSDocumentTypes();

            int nIDSISS = 0;
            bool parsingSuccess = false;
            SISSDocumentType DocType = null;

            if (int.TryParse(sIDSISS, out nIDSISS))
            {
                DocType = DocTypes.Find(oType => oType.SISSId == nIDSISS);
                if (DocType != null)
                {
                    parsingSuccess = true;
                }
            }

            // When the text is not an integer or the id is not in the table, entry 1 is used. "x"
            // and "7" therefore both produce the same string as "1", and callers always receive a
            // value.
            if (!parsingSuccess)
            {
                DocType = DocTypes.Find(oType => oType.SISSId == 1);
            }

            return $"{DocType.MWId}|{DocType.SISSDescription}|{DocType.MWDescription}";
        }
        #endregion


        private System.Threading.Timer timer;
        #region SBV_Codice_Fiscale
        /// <summary>
        /// Host-facing overload. It reads the citizen id, the two date bounds and the type selector
        /// from the request XML. If any of these nodes is missing, SelectSingleNode returns null
        /// and the InnerText access throws NullReferenceException. The JSON answer is loaded into
        /// SissDocumentLink items and returned as XML.
        /// </summary>
        public string ConsultaDocumentiFascicolo(string sXMLMWRequest)
        {
            string sXMLSissResponse = "";

            XmlDocument xmlMwRequest = new XmlDocument();

            xmlMwRequest.LoadXml(sXMLMWRequest);

            string strCodiceFiscale = xmlMwRequest.SelectSingleNode("/richiestaConsultaDocumentiFascicolo/cittadino/idCittadino").InnerText.ToString();
            // Dashes are removed from the dates, so a yyyy-MM-dd value is sent as yyyyMMdd.
            string strDataRefertazioneDa = xmlMwRequest.SelectSingleNode("/richiestaConsultaDocumentiFascicolo/Filtro/DataRefertazione").InnerText.ToString().Replace("-", "");
            string strDataRefertazioneA = xmlMwRequest.SelectSingleNode("/richiestaConsultaDocumentiFascicolo/Filtro/DataRefertazioneA").InnerText.ToString().Replace("-", "");
            string strTipoDocumenti = xmlMwRequest.SelectSingleNode("/richiestaConsultaDocumentiFascicolo/Filtro/TipiDocumento").InnerText.ToString();
            // The reason and assignment values are fixed here and are the same as the defaults of
            // the overload below.
            string strMotivazione = "TREA";
            string strIncarico = "TRUE";

            // The text passed on is whatever the overload returns, which can be the error body
            // after a re-login or "" after EA0012, not only a document index.
            sXMLSissResponse = ConsultaDocumentiFascicolo(strCodiceFiscale, strDataRefertazioneDa, strDataRefertazioneA, strTipoDocumenti, strIncarico, strMotivazione);

            List<SissDocumentLink> lstDocuments = new List<SissDocumentLink>();
            lstDocuments.FromJSON(sXMLSissResponse);

            return lstDocuments.ToXML();
        }
        /// <summary>
        /// Runs the REST index query. It requires a helper; otherwise it throws. The citizen id
        /// replaces the {codicefiscale} segment of the endpoint, and the other values become
        /// query-string parameters. The tipi value comes from BuildTypesList, so "ALL", "REF" or an
        /// explicit list are all accepted.
        /// </summary>
        public string ConsultaDocumentiFascicolo(string sCodiceFiscale, string sDatainizio, string sDataFine, string sTipi = "ALL", string sIncarico = "TRUE", string sMotivazione = "TREA")
        {
            string sAction = "ConsultaDocumentiFascicolo";
            string endpoint = "c/operatori.siss/fsenc/v1.0/documenti/{codicefiscale}/indice";

            if (helper != null)
            {
                string response = string.Empty;
                string sTypes = BuildTypesList(sTipi);

                List<restsharpParameter> pars = new List<restsharpParameter>();
                pars.Add(new restsharpParameter { Name = "codicefiscale", Type = RestSharp.ParameterType.UrlSegment, Value = sCodiceFiscale });
                pars.Add(new restsharpParameter { Name = "datainizio", Type = RestSharp.ParameterType.QueryString, Value = sDatainizio });
                pars.Add(new restsharpParameter { Name = "datafine", Type = RestSharp.ParameterType.QueryString, Value = sDataFine });
                pars.Add(new restsharpParameter { Name = "motivazione", Type = RestSharp.ParameterType.QueryString, Value = sMotivazione });
                pars.Add(new restsharpParameter { Name = "incarico", Type = RestSharp.ParameterType.QueryString, Value = sIncarico });
                pars.Add(new restsharpParameter { Name = "tipi", Type = RestSharp.ParameterType.QueryString, Value = sTypes });
                response = ConsumeFSE(pars, endpoint, sAction);

                // A response containing either code, while a token response is held, is taken as a
                // lost session. The user is warned, the session is torn down, and Login starts a
                // new one with the key and secret stored by SISS_LOGIN. The URL that Login returns
                // is discarded, and the original error text is returned to the caller.
                if (response.Contains("KONX010011") || response.Contains("DCC3000004"))
                {
                    if (helper?.tokenResponse != null)
                    {
                        TopMostMessageBox.Show("ATTENZIONE!\r\nSi è verificato un problema di connessione con l’integrazione regionale, è necessario effettuare l'autenticazione col SISS", "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Logout();
                        // Login builds a helper only when this field is null, so the field must be
                        // cleared before the call.
                        helper = null;
                        Login(this.key, this.secret);
                        return response;
                    }
                }
                // This code triggers a warning to the user, and the method then returns "" so the
                // caller gets no document data.
                if (response.Contains("EA0012"))
                {
                    TopMostMessageBox.Show("ATTENZIONE!\r\nAccesso non autorizzato. Il cittadino non ha autorizzato l'accesso al FSE", "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    response = "";
                }

                return response;
            }
            throw new Exception("MW_Consume_No_Login_Error");
        }
        #endregion
        #region SBV_Refertazione
        /// <summary>
        /// Host-facing overload. It reads the citizen id and the report link from the request XML
        /// and uses fixed reason and assignment values. The JSON result is loaded into SissDocument
        /// items and returned as XML. A missing node throws NullReferenceException at InnerText.
        /// </summary>
        public string VisualizzaTestoReferto(string sXMLMWRequest)
        {
            string sXMLSissResponse = "";

            XmlDocument xmlMwRequest = new XmlDocument();

            xmlMwRequest.LoadXml(sXMLMWRequest);

            string strCodiceFiscale = xmlMwRequest.SelectSingleNode("/richiestaVisualizzaTestoReferto/codiceFiscale").InnerText.ToString();
            string strLinkReferto = xmlMwRequest.SelectSingleNode("/richiestaVisualizzaTestoReferto/linkReferto").InnerText.ToString();
            string strMotivazione = "TREA";
            string strIncarico = "TRUE";

            sXMLSissResponse = VisualizzaTestoReferto(strCodiceFiscale, strLinkReferto, strIncarico, strMotivazione);

            List<SissDocument> lstDocuments = new List<SissDocument>();
            lstDocuments.FromJSON(sXMLSissResponse);

            return lstDocuments.ToXML();
        }
        /// <summary>
        /// Fetches one document. The link is sent as the uri query parameter and the citizen id
        /// fills the URL segment. Session-loss handling is the same as in
        /// ConsultaDocumentiFascicolo. After that check, any error found in the response is shown
        /// to the user, but the response is returned unchanged, so the caller still receives the
        /// error body.
        /// </summary>
        public string VisualizzaTestoReferto(string sCodiceFiscale, string sURI, string sIncarico = "TRUE", string sMotivazione = "TREA")
        {
            string sAction = "VisualizzaTestoReferto";
            string endpoint = "c/operatori.siss/fsenc/v1.0/documenti/{codicefiscale}";

            if (helper != null)
            {
                string response = string.Empty;

                List<restsharpParameter> pars = new List<restsharpParameter>();
                pars.Add(new restsharpParameter { Name = "codicefiscale", Type = RestSharp.ParameterType.UrlSegment, Value = sCodiceFiscale });
                pars.Add(new restsharpParameter { Name = "uri", Type = RestSharp.ParameterType.QueryString, Value = sURI });
                pars.Add(new restsharpParameter { Name = "motivazione", Type = RestSharp.ParameterType.QueryString, Value = sMotivazione });
                pars.Add(new restsharpParameter { Name = "incarico", Type = RestSharp.ParameterType.QueryString, Value = sIncarico });
                response = ConsumeFSE(pars, endpoint, sAction);

                if (response.Contains("KONX010011") || response.Contains("DCC3000004"))
                {
                    if (helper?.tokenResponse != null)
                    {
                        TopMostMessageBox.Show("ATTENZIONE!\r\nSi è verificato un problema di connessione con l’integrazione regionale, è necessario effettuare l'autenticazione col SISS", "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Logout();
                        helper = null;
                        Login(this.key, this.secret);
                        return response;
                    }
                }

                // A response that contains this retry hint is shown to the user in full. Otherwise
                // SissTools extracts an error message from the JSON, and nothing is shown when
                // that message is empty.
                if (response.Contains("Si consiglia di riprovare."))
                {
                    TopMostMessageBox.Show($"{response}", "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    string sErrorMsg = SissTools.GetErrorFromJSON(response);
                    if (!string.IsNullOrEmpty(sErrorMsg))
                    {
                        // An error containing "Servizio non disponibile." is shown as it is. Any
                        // other error is shown with a warning header in front of it.
                        if (sErrorMsg.Contains("Servizio non disponibile."))
                        {
                            TopMostMessageBox.Show($"{sErrorMsg}", "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            TopMostMessageBox.Show($"ATTENZIONE!\r\nLa richiesta ha generato il seguente errore:\r\n\r\n{sErrorMsg}", "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                return response;
            }
            throw new Exception("MW_Consume_No_Login_Error");
        }
        #endregion
        private string useSystemBrowser;
        #region FSE
        /// <summary>
        /// Sends one authenticated GET for an FSE action. It dereferences the helper without a null
        /// check, so only callers that have already checked the helper may use it. Failures are
        /// returned as text instead of thrown, so the callers' checks for error codes also apply to
        /// failed requests.
        /// </summary>
        private string ConsumeFSE(List<restsharpParameter> lParams, string sBaseURL, string sAction)
        {
            // When the debug manager returns non-empty text for this SISS action, that text
            // becomes the response and no HTTP request is sent.
            string response = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("SISS", sAction, true, 2);
            if (string.IsNullOrEmpty(response))
            {
                string token = helper.GetToken();
                try
                {
                    response = Helper.Send(sBaseURL, Method.Get, lParams, authenticationType.jwt, token, string.Empty, string.Empty, sAction);
                }
                catch (Exception ex)
                {
                    // Removing the prefix leaves the server's own error text, which the callers
                    // then search for error codes.
                    response = ex.Message.Replace("SERVER_ERROR: ", ""); // questo perché la get di RestSharp
                                                                         // RestSharp non acetta codici tipo 403 e va in eccezione    
                }
            }
            return response;
        }
        #endregion
        #region FSEW
        /// <summary>
        /// COM entry point for raw SOAP messages. It needs an existing helper. Only KONX010011
        /// causes a re-login here; DCC3000004 does not. The response is returned to the caller even
        /// when a re-login has been started.
        /// </summary>
        public string Consume(string soapMessage)
        {
            if (helper != null)
            {
                string response = String.Empty;

                string token = helper.GetToken();

                response = ConsumeBase(soapMessage, token);


                if (response.Contains("KONX010011"))
                {
                    if (helper?.tokenResponse != null)
                    {
                        TopMostMessageBox.Show("ATTENZIONE!\r\nSi è verificato un problema di connessione con l’integrazione regionale, è necessario effettuare l'autenticazione col SISS", "SISS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Logout();
                        helper = null;
                        Login(this.key, this.secret);
                    }

                }

                return response;
            }
            // è in errore perché non ha fatto il login
            throw new Exception("MW_Consume_No_Login_Error");
        }

        /// <summary>
        /// Works like Consume, but builds the helper from session state passed in by the caller
        /// when none exists, so it does not throw for a missing login. Once a helper exists, later
        /// calls ignore the state arguments. No message is shown on session loss, and the re-login
        /// uses the key and secret arguments instead of the fields.
        /// </summary>
        public string WebConsume(string soapMessage, string key, string secret, PrepareResponse prepareresponse, TokenResponse tokenresponse, ResultResponse resultresponse, loginStatus lg)
        {

            if (helper == null)
                helper = new Helper(key, secret, prepareresponse, tokenresponse, resultresponse, lg);
            if (helper != null)
            {
                string response = String.Empty;

                string token = helper.GetToken();

                response = ConsumeBase(soapMessage, token);

                if (response.Contains("KONX010011"))
                {
                    if (helper?.tokenResponse != null)
                    {
                        Logout();
                        helper = null;
                        Login(key, secret);
                    }

                }

                return response;
            }
            // è in errore perché non ha fatto il login
            throw new Exception("MW_Consume_No_Login_Error");
        }
        /// <summary>
        /// Parses the SOAP envelope (XDocument.Load throws on malformed XML) to find the action
        /// name. It then POSTs the whole original message as the request body, with that name in
        /// the SOAPAction header, to the fixed middleware endpoint. The action name is also passed
        /// as Send's last argument.
        /// </summary>
        public static string ConsumeBase(string soapMessage, string token)
        {
            XDocument xDoc = XDocument.Load(new System.IO.StringReader(soapMessage));
            string sSoapAction = GetSoapAction(xDoc);

            List<restsharpParameter> listParameters = new List<restsharpParameter>()
            {
                new restsharpParameter() { Name = "application/xml" , Value = soapMessage, Type = ParameterType.RequestBody} ,
                new restsharpParameter() { Name = "SOAPAction", Value = sSoapAction, Type = ParameterType.HttpHeader },
            };

            return Helper.Send("c/operatori.siss/siss/mdw", Method.Post, listParameters, authenticationType.jwt, token, string.Empty, string.Empty, sSoapAction);
        }
        /// <summary>
        /// Returns the local name of the first element inside a SOAP 1.1 Body, without its prefix.
        /// For example, a body containing ns:RichiestaX gives "RichiestaX". With no Body, or an
        /// empty one, First throws and the method returns "", which then goes out as the header
        /// value.
        /// </summary>
        private static string GetSoapAction(XDocument xDoc)
        {

            try
            {
                return xDoc.Descendants(XNamespace.Get("http://schemas.xmlsoap.org/soap/envelope/") + "Body").Elements().First().Name.LocalName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Filled only by the SISS_LOGIN notification, and only while still empty, so the first
        /// values received are kept. The re-login branches of the FSE methods and Consume reuse
        /// them; if SISS_LOGIN never ran, they log in again with empty strings.
        /// </summary>
        string key = string.Empty;
        string secret = string.Empty;
        /// <summary>
        /// Starts a login only when no helper exists, and returns the URL from the helper's prepare
        /// response. If a session is already open, it returns "". The parameters hide the fields of
        /// the same names and are not stored. dataManager is not read.
        /// </summary>
        public string Login(string key, string secret, IMillewin dataManager = null)
        {
            if (helper == null)
            {
                helper = new Helper(key, secret);

                var response = helper.GetPrepareResponse();

                return response.url;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Same as Login, but returns the whole prepare response. It returns null when a helper
        /// already exists.
        /// </summary>
        public PrepareResponse webLogin(string key, string secret)
        {
            PrepareResponse response = null;
            if (helper == null)
            {
                helper = new Helper(key, secret);

                response = helper.GetPrepareResponse();
            }
            return response;
        }

        public loginStatus Getlogincompleted()
        {
            return helper.Getlogincompleted();
        }

        /// <summary>
        /// Rebuilds a helper from caller-supplied state only when none exists, and fetches a token
        /// only when that helper reports completed. In every other case it returns null. The
        /// rebuilt helper stays in the field either way, so a later call with no logout in between
        /// also returns null.
        /// </summary>
        public TokenResponse webGetToken(string key, string secret, PrepareResponse prepareresponse, TokenResponse tokenresponse, ResultResponse resultresponse, loginStatus lg)
        {
            TokenResponse response = null;
            if (helper == null)
            {
                helper = new Helper(key, secret, prepareresponse, tokenresponse, resultresponse, lg);
                if (helper.LoginStatus() == loginStatus.completed)
                {
                    helper.GetToken();
                    response = helper.GetTokenResponse();
                }
            }
            return response;
        }

        public ResultResponse GetResultResponse()
        {
            return helper.GetResultResponse();
        }

        /// <summary>
        /// Acts only when no helper is held. It builds a temporary helper from the supplied state,
        /// logs the operator out, revokes the token, and discards the helper. When a helper is
        /// already held, nothing happens.
        /// </summary>
        public void webLogout(string key, string secret, PrepareResponse prepareresponse, TokenResponse tokenresponse, ResultResponse resultresponse, loginStatus lg)
        {
            if (helper == null)
            {
                helper = new Helper(key, secret, prepareresponse, tokenresponse, resultresponse, lg);

                helper.LogoutOperatore();

                helper.RevokeToken();

                helper.tokenResponse = null;

                helper = null;
            }
        }
        /// <summary>
        /// Expects the form's first control to be a WebBrowser whose Tag holds the URL string, and
        /// navigates to it once the form is shown. Any other layout makes the casts throw
        /// InvalidCastException.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            Form form = (Form)sender;
            WebBrowser wb = (WebBrowser)form.Controls[0];
            wb.Navigate((string)wb.Tag);
        }



        /// <summary>
        /// Logs the operator out before revoking the token, then clears the token response and
        /// drops the helper so the next Login starts fresh. It throws when no helper is held.
        /// </summary>
        public void Logout()
        {
            helper.LogoutOperatore();
            helper.RevokeToken();
            helper.tokenResponse = null;
            helper = null;
        }

        public string GetToken()
        {
            return helper.GetToken();
        }

        /// <summary>
        /// Dispatcher for host events: it uses the event name first and then the custom subtype.
        /// Unknown events, and SISS_DECODE with any subtype other than TipoAccertamento, return "".
        /// </summary>
        public string Notification(string evento, string datiXml, string custom)
        {
            string sRet = string.Empty;
            switch (evento)
            {
                case "SISS_DECODE":
                    switch (custom)
                    {
                        case "TipoAccertamento":
                            sRet = GetSISSDocumentType(datiXml);
                            break;
                    }
                    break;
                // datiXml is expected as "key|secret". For example, "k|s" gives key "k" and secret
                // "s". Each part is taken only while its field is still empty. Text without a '|'
                // throws IndexOutOfRangeException when the secret is still needed.
                case "SISS_LOGIN":
                    if (string.IsNullOrEmpty(key))
                        key = datiXml.Split('|')[0];
                    if (string.IsNullOrEmpty(secret))
                        secret = datiXml.Split('|')[1];

                    sRet = this.Login(key, secret);

                    break;
                case "SISS_LOGOUT":
                    // When this regional setting is "yes", the user is asked to confirm before
                    // logging out. Otherwise the logout happens at once. In both cases the event
                    // returns "".
                    if ((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_bypass_logout", "030") == "yes")
                    {
                        if (MessageBox.Show("Vuoi effettuare il logout?", "Attenzione", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            this.Logout();
                    }
                    else
                        this.Logout();
                    sRet = string.Empty;
                    break;
                // Several legacy subtype names are aliases for the same two FSE queries. Any
                // subtype not listed here is treated as a raw SOAP message and sent through
                // Consume.
                case "SISS_CONSUME":
                    switch (custom)
                    {
                        case "SARR_lista":
                        case "SARCPR_lista":
                        case "Tsiss_frm.v_elenco_invia_request()":
                        case "ConsultaDocumentiFascicolo":
                            sRet = ConsultaDocumentiFascicolo(datiXml);
                            break;
                        case "Tsiss_frm.v_servizio_asl_invia_request()":
                        case "SARR":
                        case "SARCPR":
                        case "VisualizzaTestoReferto":
                            sRet = VisualizzaTestoReferto(datiXml);
                            break;
                        case "DecodificaTipoAccertamentoSISS":
                            sRet = GetSISSDocumentType(datiXml);
                            break;
                        case "ElencoTipiAccertamentoSISS":
                            sRet = BuildTypesList(datiXml);
                            break;
                        default:
                            sRet = Consume(datiXml);
                            break;
                    }
                    break;
                case "SISS_TOKEN":
                    sRet = this.GetToken();
                    break;
                default:
                    sRet = string.Empty;
                    break;
            }

            return sRet;
        }
    }
}
