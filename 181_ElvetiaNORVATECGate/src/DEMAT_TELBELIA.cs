/*
 * Connects the demat prescription workflow of DEMAT_BASE to a regional service reached through an
 * INorvatecSist object, which Init takes from the session parameters or loads from a DLL beside
 * the application and caches back into them. Sending a prescription runs from
 * SendDematPrescription into CallPrescriptionService. That method stores the incoming XML in the
 * regional parameters, calls the SSN or non-SSN check-and-set method, and maps the returned flag
 * and outcome string to a ServerResponseStatusType with messages and, on success, an internal
 * response XML. Cancellation runs from SendDematCancellation into CallCancellationService, and a
 * failed cancellation asks the user whether to continue. Most other overrides return fixed
 * answers, while responseMetadata and the fields m_errorMessage, m_sEMultiImp and m_sAuthCode
 * carry values from one call to the next.
 */
using System;
using System.Windows.Forms;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;

namespace Elvetia.NORVATEC.Gate
{
    //DEMAT Management
    public static class DematMelsarixMessage
    {
        /// <summary>
        /// Each message is built once, when the class is first used, with Environment.NewLine
        /// between its two sentences. The fields are static but not readonly, so they can be
        /// reassigned at runtime. MSG_SERV_NON_RAGG and MSG_SERV_NON_RAGG_TIMEOUT hold the same
        /// text, as do MSG_SERV_PASSW_EXPIRED and MSG_SERV_USER_DISABLED.
        /// </summary>
        public static string MSG_SERV_NON_RAGG = string.Format("Attenzione, il servizio di ricetta dematerializzata non risulta disponibile.{0}In attesa del suo ripristino ed attivazione, si prega di continuare ad avvalersi della ricetta rossa.", Environment.NewLine);
        public static string MSG_SERV_NON_RAGG_TIMEOUT = string.Format("Attenzione, il servizio di ricetta dematerializzata non risulta disponibile.{0}In attesa del suo ripristino ed attivazione, si prega di continuare ad avvalersi della ricetta rossa.", Environment.NewLine);
        public static string MSG_SERV_CRED_NOT_VALID = string.Format("Attenzione, non è stato possibile autenticare l'utenza di accesso alla ricetta dematerializzata.{0}Contattare l'amministratore di sistema locale del Regione Telbelia per la risoluzione del problema.", Environment.NewLine);
        public static string MSG_SERV_AUTHENTICATION_ERROR = "Ricevuto un errore di autenticazione dalla Regione Telbelia";
        public static string MSG_SERV_PASSW_EXPIRED = string.Format("Ricevuto un errore di autenticazione dalla Regione Telbelia.{0}Segnalare il problema all'amministratore di sistema.", Environment.NewLine);
        public static string MSG_SERV_USER_DISABLED = string.Format("Ricevuto un errore di autenticazione dalla Regione Telbelia.{0}Segnalare il problema all'amministratore di sistema.", Environment.NewLine);
    }

    /// <summary>
    /// Region-specific DEMAT_BASE connector. The base class calls its overrides, and the regional
    /// exchange itself is handed to the object in m_pdssist, which Init sets up.
    /// </summary>
    public class DEMAT_TELBELIA : DEMAT_BASE
    {
        /// <summary>
        /// Set by Sist_CreateIstance during Init. Every prescription and cancellation call goes
        /// through it, so these methods need a successful Init first.
        /// </summary>
        private NORVATEC.Contract.INorvatecSist m_pdssist;
        /// <summary>
        /// Holds the cleaned outcome text from the regional service. The SUCCESSwithMESSAGE and AER
        /// branches read it back after setting it, and as an instance field it survives between
        /// calls.
        /// </summary>
        private string m_errorMessage = string.Empty;
        /// <summary>
        /// m_sEMultiImp and m_sAuthCode are set from eregione and uregione only when salva is true,
        /// just before the switch writes them into the internal response XML. On a failed call they
        /// keep their earlier values.
        /// </summary>
        private string m_sEMultiImp = string.Empty;
        private string m_sAuthCode = string.Empty;

        /// <summary>
        /// Must run before any send or cancel call, because m_pdssist stays null until then. An
        /// exception from Sist_CreateIstance propagates out of Init.
        /// </summary>
        public override void Init(string projectId, System.Collections.Generic.Dictionary<string, object> sessionParameters)
        {
            base.Init(projectId, sessionParameters);
            // The NORVATEC queue is handled asynchronously for this region. Sist_CreateIstance must run
            // after base.Init, because it uses the same session parameters.
            this.asyncNorvatecQueueManagment = true;
            Sist_CreateIstance(sessionParameters);
        }

        /// <summary>
        /// Returns an empty string, so this connector supplies no fixed success text of its own.
        /// </summary>
        protected override string SendDematPrescriptionOkMessage
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Fixed service type value "avvio_ricetta" handed to the base class.
        /// </summary>
        protected override string TipoServizioAccoglienza
        {
            get
            {
                return "avvio_ricetta";
            }
        }

        /// <summary>
        /// Public pass-through to the protected GetXmlExternalPrescription for tests. It has the
        /// same side effect of adding "ControlliTelbelia" to the regional parameters.
        /// </summary>
        public string TESTGetExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            return this.GetXmlExternalPrescription(xmlMwPrescription, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// The result is chosen in three stages. The library call fills the out values, then salva
        /// and the cleaned esitoregione pick an esito label. Finally the switch turns that label
        /// into the status and messages, building the internal XML only for the two success labels.
        /// xmlExternalPrescription is not read; the library receives xmlMwPrescriptionPost.
        /// </summary>
        public Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType CallPrescriptionService(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            // Taken at entry, before the remote call, and written into the internal response XML
            // as the receipt time.
            DateTime dtReceipt = DateTime.Now;
            xmlInternalResponse = string.Empty;
            string esito = "OK";
            bool salva = false;
            string mnemonico_SSN = "";
            string authenticationCode = string.Empty;
            string nre = string.Empty;
            string defaultmsgregione = string.Empty;
            string punicoregione = string.Empty;
            string pregione = string.Empty;
            string uregione = string.Empty;
            string eregione = string.Empty;
            string mnemonicoNSSNregione = string.Empty;
            string esitoregione = string.Empty;
            byte[] formPFregione = null;
            System.Collections.Generic.Dictionary<string, string> regionalResult = new System.Collections.Generic.Dictionary<string, string>();

            try
            {
                // Encoded before StoreIncomingPrescription runs, so it reflects RegionalParameters
                // as they were on entry. A null parameter set gives an empty string.
                string paramRegion = (this.responseMetadata.RegionalParameters == null) ? string.Empty : (this.responseMetadata.RegionalParameters.EncodeToParamsXml() ?? string.Empty);

                // Copies xmlMwPrescriptionPost into RegionalParameters as Base64. A failure there
                // is swallowed and does not stop the send.
                StoreIncomingPrescription();

                // Both conditions must hold. find_nonSsn runs first, and DataSetVersion is read
                // only when it returns true.
                bool nonSsn = find_nonSsn() && responseMetadata.DataSetVersion.StartsWith("NON_SSN");

                // Both calls get the same inputs: xmlMwPrescriptionPost, an empty string, the
                // current user's three codes, two false flags and paramRegion. The non-SSN variant
                // returns four more values.
                if (nonSsn)
                   this.m_pdssist.CheckAndSetPrescriptionNSSN(out salva,
                                   out authenticationCode,
                                   out nre,
                                   out esitoregione,
                                   out uregione,
                                   out eregione,
                                   out defaultmsgregione,
                                   out mnemonico_SSN,
                                   out mnemonicoNSSNregione,
                                   out punicoregione,
                                   out pregione,
                                   out formPFregione,
                                   xmlMwPrescriptionPost,
                                   String.Empty,
                                   this.utenteCorrente.CodiceFiscale,
                                   this.utenteCorrente.CodiceRegionale,
                                   this.utenteCorrente.CodiceAsl,
                                   false,
                                   false, //forza ricetta
                                    paramRegion);
                else
                    this.m_pdssist.CheckAndSetPrescription(out salva,
                                    out authenticationCode,
                                    out nre,
                                    out esitoregione,
                                    out uregione,
                                    out eregione,
                                    out defaultmsgregione,
                                    out mnemonico_SSN,
                                    xmlMwPrescriptionPost,
                                    String.Empty,
                                    this.utenteCorrente.CodiceFiscale,
                                    this.utenteCorrente.CodiceRegionale,
                                    this.utenteCorrente.CodiceAsl,
                                    false,
                                    false, //forza ricetta
                                    paramRegion);

                // regionalResult is a new dictionary on every call, so these Add calls cannot
                // collide. The non-SSN branch stores the formPFregione bytes as Base64 text.
                if (nonSsn)
                {
                    regionalResult.Add("mnemonicoNSSNregione", mnemonicoNSSNregione);
                    regionalResult.Add("punicoregione", punicoregione);
                    regionalResult.Add("pregione", pregione);
                    regionalResult.Add("formPFregione", Convert.ToBase64String(formPFregione));
                    regionalResult.Add("eregione", eregione);
                    regionalResult.Add("uregione", uregione);
                    regionalResult.Add("mnemonico_SSN", mnemonico_SSN);
                }
                else
                {
                    regionalResult.Add("defaultmsgregione", defaultmsgregione);
                    regionalResult.Add("mnemonico_SSN", mnemonico_SSN);
                }
            }
            catch (Exception ex)
            {
                // esitoregione is compared before it is cleaned. Only an outcome of "400", set
                // before the exception, ends the call here with ConnectionError. Any other
                // exception is dropped, and the outcome is mapped from the locals as they stand,
                // for instance with salva still false.
                if (esitoregione == "400")
                {
                    m_errorMessage = "Parametri non validi." + ex.Message;
                    return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.ConnectionError;
                }
            }


            // For example, "ERROR_DESDUPLICATION" becomes "DESDUPLICATION", "BUSINESS_WAIT"
            // becomes "WAIT" and "WARN_X" becomes "WARNING_X".
            esitoregione = esitoregione.Replace("ERROR_", "").Replace("BUSINESS_", "").Replace("WARN", "WARNING");
            // This label survives only when salva is true and the cleaned esitoregione is empty.
            esito = "OK";
            if (salva)
            {
                // The returned codes go into responseMetadata, and the switch reads them back from
                // there to build the internal XML.
                responseMetadata.ReturnedAuthenticationCode = authenticationCode;
                responseMetadata.ReturnedNre = nre;
                this.m_sEMultiImp = eregione;
                this.m_sAuthCode = uregione;
                // A non-empty outcome with salva true means the prescription was accepted with a
                // message, which leads to OkWithError.
                if (esitoregione.Length > 0)
                {
                    esito = "SUCCESSwithMESSAGE";
                    m_errorMessage = esitoregione;
                }
            }
            else
            {
                // On failure DataSetVersion is cleared, so a later nonSsn test on the same
                // metadata yields false. nre is stored as the authentication code.
                this.responseMetadata.DataSetVersion = "";
                this.responseMetadata.ReturnedAuthenticationCode = nre;
                // Returns RedundantPrescription at once, leaving every message empty.
                if (esitoregione == "DESDUPLICATION")
                    return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.RedundantPrescription;
                if (esitoregione == "WAIT")
                {
                    esito = "WAIT";
                }
                else
                {
                    // Traces with salva false: "" gives NOT DEFINED. "X" with an empty nre gives
                    // AER, returning AppServerError with "X". "X" with nre "123" gives ALLOFF,
                    // returning WaitingToComplete with "Error On Line: X".
                    if(esitoregione.Length == 0) esito = "NOT DEFINED";
                    if (esitoregione.Length > 0 && String.IsNullOrEmpty(nre))
                    {
                        esito = "AER";
                        m_errorMessage = esitoregione;
                        notifyMessage = esitoregione;
                    }
                    if (esitoregione.Length > 0 && !String.IsNullOrEmpty(nre))
                    {
                        esito = "ALLOFF";
                        m_errorMessage = esitoregione;
                        notifyMessage = esitoregione;
                    }
                }
            }

            // Only OK and SUCCESSwithMESSAGE build xmlInternalResponse. WAIT, ALLOFF and NOT
            // DEFINED all return WaitingToComplete with different notify texts, and any other
            // label returns AppServerError.
            switch (esito)
            {
                case "OK":
                    {
                        internalMessage = string.Empty;
                        notifyMessage = string.Empty;
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(
                            responseMetadata.ReturnedAuthenticationCode,
                            responseMetadata.ReturnedNre,
                            dtReceipt,
                        string.Empty,
                        this.m_sEMultiImp,
                        this.m_sAuthCode,
                        regionalResult
                        );
                        return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.Ok;
                    }
                case "SUCCESSwithMESSAGE":
                    {
                        notifyMessage = m_errorMessage;
                        internalMessage = notifyMessage;
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(
                            responseMetadata.ReturnedAuthenticationCode,
                            responseMetadata.ReturnedNre,
                            dtReceipt,
                        string.Empty,
                        this.m_sEMultiImp,
                        this.m_sAuthCode,
                        regionalResult
                        );
                        return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.OkWithError;
                    }
                case "WAIT":
                    {
                        // Info is set to "WAITLIST" only in this branch.
                        this.responseMetadata.Info = "WAITLIST";
                        notifyMessage = "Ricetta acquisita ma il codice NRE verrà comunicato a breve";
                        return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.WaitingToComplete;
                    }
                case "ALLOFF":
                    {
                        // notifyMessage already holds the cleaned esitoregione set in the ALLOFF
                        // step.
                        notifyMessage = "Error On Line: " + notifyMessage;
                        return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.WaitingToComplete;
                    }
                case "NOT DEFINED":
                    {
                        notifyMessage = "Ricetta dematerializzata non emessa - sarà emessa automaticamente non appena possibile";
                        return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.WaitingToComplete;
                    }
                case "AER":
                    {
                        notifyMessage = m_errorMessage;
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";
                        return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.AppServerError;
                    }
                default:
                    {
                        notifyMessage = "Richiesta NON gestita: ";
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";
                        return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.AppServerError;
                    }
            }
        }

        /// <summary>
        /// Overwrites any earlier value, so the key always holds the latest post XML. A null
        /// xmlMwPrescriptionPost or RegionalParameters raises inside the try and is ignored,
        /// leaving the parameters unchanged.
        /// </summary>
        private void StoreIncomingPrescription()
        {
            try
            {
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                byte[] byteArray = encoding.GetBytes(xmlMwPrescriptionPost);

                if (!this.responseMetadata.RegionalParameters.ContainsKey("xmlIncomingPrescription"))
                {
                    this.responseMetadata.RegionalParameters.AddParameter("xmlIncomingPrescription", Convert.ToBase64String(byteArray));
                }
                else
                {
                    this.responseMetadata.RegionalParameters["xmlIncomingPrescription"] = Convert.ToBase64String(byteArray);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The same nonSsn test picks the cancel call. The SSN path sends the NRE from
        /// readOnlyMetadata, and the non-SSN path reads its values from the cancellation XML.
        /// lockCredenziali is always false and xmlInternalResponse always empty.
        /// </summary>
        public Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType CallCancellationService(
                                                                string xmlExternalPrescription,
                                                                out bool lockCredenziali,
                                                                out string xmlInternalResponse,
                                                                out string notifyMessage,
                                                                out string internalMessage)
        {
            lockCredenziali = false;
            internalMessage = string.Empty;
            notifyMessage = string.Empty;
            xmlInternalResponse = string.Empty;
            string cdnMessage = string.Empty;

            // Unlike in CallPrescriptionService, this test sits outside the try, so an exception
            // here reaches the caller.
            bool non_ssn = find_nonSsn() && responseMetadata.DataSetVersion.StartsWith("NON_SSN");
            bool salva = false;
            try
            {
                if (!non_ssn) 
                    salva = this.m_pdssist.SetAnnullaPrescrizione(readOnlyMetadata.NreForCancellation,
                                                                   utenteCorrente.CodiceFiscale,
                                                                   utenteCorrente.CodiceRegionale,
                                                                   utenteCorrente.CodiceAsl,
                                                                   out cdnMessage);
                else
                {
                    // Malformed XML throws XmlException. A missing node makes SelectSingleNode
                    // return null, so InnerText throws. Either way the catch below returns
                    // AppServerError with the exception text.
                    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                    document.LoadXml(xmlExternalPrescription);
                    string sPN = document.SelectSingleNode("//ricetta/prescrizione/pNunico_reg").InnerText;
                    string sPID = document.SelectSingleNode("//ricetta/prescrizione/pre_identificativo_reg").InnerText;
                    string err = document.SelectSingleNode("//ricetta/prescrizione/stato").InnerText;

                    salva = this.m_pdssist.setAnnullaPrescrizioneNSSN(sPN, 
                                                               utenteCorrente.CodiceFiscale,
                                                               utenteCorrente.CodiceRegionale,
                                                               utenteCorrente.CodiceAsl,
                                                               err,
                                                               out cdnMessage);
                }
                // The library's boolean alone decides Ok or AppServerError. notifyMessage stays
                // empty in the false case.
                if (salva)
                {
                    return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.Ok;
                }
                else
                {
                    return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.AppServerError;
                }
            }
            catch (Exception ex)
            {
                // The exception text becomes notifyMessage, while internalMessage stays empty.
                notifyMessage = ex.Message;
                return Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.AppServerError;
            }
        }

        /// <summary>
        /// Produces no IUP for demat prescriptions, in line with IsIupRequiredForDemat returning
        /// false.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// Examples: "DEM_SPEC" selects the RP_E template, while "RED" or any other value selects
        /// RP_4N. The comparison is ordinal and case-sensitive, and a null prescriptionType throws.
        /// </summary>
        public override Type GetXslForMemo(string prescriptionType)
        {
            if (prescriptionType.Equals("DEM_FARM") || prescriptionType.Equals("DEM_SPEC"))
                return MilleUtils.GetXsl("Memo\\TELBELIA\\RP_E\\MemoTELBELIA_E.xslt");
            else
                return MilleUtils.GetXsl("Memo\\TELBELIA\\RP_4N\\MemoTELBELIA_4N.xslt");
        }

        /// <summary>
        /// The "pre" XML is stored in Base64 under "ControlliTelbelia" with AddParameter. The
        /// prescription XML itself is returned unchanged.
        /// </summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            // Encodes xmlMwPrescriptionPre, not the parameter, and returns the parameter
            // unchanged.
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(xmlMwPrescriptionPre);
            string stControlli = Convert.ToBase64String(byteArray, 0, byteArray.Length);
            this.responseMetadata.RegionalParameters.AddParameter("ControlliTelbelia", stControlli);

            return xmlMwPrescription;
        }

        /// <summary>
        /// Fixed answer for this region: rejected demat prescriptions are printed but not sent.
        /// </summary>
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return true;
        }

        /// <summary>
        /// Every demat prescription is allowed; the XML is not inspected.
        /// </summary>
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescription)
        {
            return true;
        }

        /// <summary>
        /// The base send step is handed entirely to CallPrescriptionService.
        /// </summary>
        protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType SendDematPrescription(
                                                                                 string xmlExternalPrescription,
                                                                                 out string xmlInternalResponse,
                                                                                 out string notifyMessage,
                                                                                 out string internalMessage)
        {
            return this.CallPrescriptionService(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// Returns a fixed address string; no connection is made here.
        /// </summary>
        protected override string GetNomeServer()
        {
            return "https://salute.regione.telbelia.it/Nre/portlets/document/acquisizioneRicetta";
        }

        /// <summary>
        /// Response handling already happens inside CallPrescriptionService, so this returns the
        /// enum's zero value with empty outputs.
        /// </summary>
        protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType ProcessPrescriptionResponse(
                                                                                                       string xmlServerResponse,
                                                                                                       out string xmlInternalResponse,
                                                                                                       out string notifyMessage,
                                                                                                       out string internalMessage)
        {
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            return default(Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType);
        }

        /// <summary>
        /// A prescription timeout does not trigger a cancellation for this region.
        /// </summary>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            return false;
        }

        /// <summary>
        /// IsIupRequiredForRed returns true, while IsIupRequiredForDemat below returns false.
        /// </summary>
        protected override bool IsIupRequiredForRed()
        {
            return true;
        }

        protected override bool IsIupRequiredForDemat()
        {
            return false;
        }

        /// <summary>
        /// The cancellation XML is passed on unchanged.
        /// </summary>
        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            return xmlMwCancellation;
        }

        /// <summary>
        /// On any non-Ok result, the user is asked whether to continue. Yes turns the status into
        /// OkWithError, and No keeps the failure status. notifyMessage from CallCancellationService
        /// is kept either way.
        /// </summary>
        protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType SendDematCancellation(
                                                                         string xmlExternalCancellation,
                                                                         Eu.Teltaza.MilleCommons.Beans.GenesisType genesisType,
                                                                         out string xmlInternalResponse,
                                                                         out string notifyMessage,
                                                                         out string internalMessage)
        {
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            bool lockCredenziali = false;
            Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType returnedValue = this.CallCancellationService(
                                                                  xmlExternalCancellation,
                                                                  out lockCredenziali,
                                                                  out xmlInternalResponse,
                                                                  out notifyMessage,
                                                                  out internalMessage);
            if (returnedValue != Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.Ok)
            {
                // The call waits for the user's answer before the status is decided.
                if (Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Ricetta dematerializzata non annullata - sarà annullata automaticamente non appena possibile - Continuare?", "Ricetta dematerializzata", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    returnedValue = Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType.OkWithError;
            }
            return returnedValue;
        }

        /// <summary>
        /// Throws for every call; cancellation results come from SendDematCancellation instead.
        /// </summary>
        protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// No login step is requested for this connector.
        /// </summary>
        protected override bool IsLoginRequested()
        {
            return false;
        }
        #region metodi di istanza
        /// <summary>
        /// Reuses an object already stored under "pdssist" in the session dictionary, so connectors
        /// built with the same dictionary share one library object. An entry of another type yields
        /// null through "as", without an error.
        /// </summary>
        private void Sist_CreateIstance(System.Collections.Generic.Dictionary<string, object> sessionParameters)
        {
            try
            {
                if (sessionParameters.ContainsKey("pdssist"))
                {
                    this.m_pdssist = sessionParameters["pdssist"] as NORVATEC.Contract.INorvatecSist;
                }
                else
                {
                    // The library is loaded from the application folder by file path, and the type
                    // is looked up by name. This connector references only the INorvatecSist contract.
                    if (!System.IO.File.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "NORVATEC.Sist.dll")))
                        throw new Exception("Libreria NorvatecSist non trovata nella cartella dei dll");
                    // If the type name is absent, GetType returns null and CreateInstance throws,
                    // which the catch turns into CREATE_NORVATEC_SIST_FAILED.
                    Type sistType = System.Reflection.Assembly.LoadFile(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "NORVATEC.Sist.dll")).GetType("NORVATEC.Sist.Instance");
                    this.m_pdssist = Activator.CreateInstance(sistType) as NORVATEC.Contract.INorvatecSist;
                    // The new object is added to the dictionary before the null check, so later
                    // Init calls with the same dictionary pick it up.
                    sessionParameters.Add("pdssist", this.m_pdssist);
                    if (this.m_pdssist == null)
                        throw new Exception("Non presente alcuna istanza di NorvatecSist");
                }
            }
            catch (Exception ex)
            {
                // Every creation error is logged and then thrown again with the fixed text
                // "CREATE_NORVATEC_SIST_FAILED", so Init fails and no connector is left without a
                // library.
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("CREATE_NORVATEC_SIST", ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ErrorType);
                throw new Exception("CREATE_NORVATEC_SIST_FAILED" ,ex);
            }
        }
        #endregion

    }


}
