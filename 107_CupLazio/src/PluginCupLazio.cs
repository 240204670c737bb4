/*
 * Books and cancels CUP appointments for a queued prescription through two SOAP services reached
 * with WCF channel factories. Manager reads patient and doctor data from IMillewin and calls
 * CupService.RiservaAppuntamento to get reserved and available slots. It shows those slots in a
 * CupSlotViewer dialog, confirms the chosen one with CupService.PrenotazioneAppuntamento, and
 * stores the returned PDF in the queue row's DataExt. Cancellation calls
 * CupService.AnnullaPrenotazione and removes the same two DataExt parameters that Manager added.
 * Init must run first, because it loads the username and password that every CupService call
 * checks for null; all calls share the endpoint configuration opened from LazioCom.dll.config
 * beside the assembly.
 */
using System.ServiceModel;

using DAO;
using Beans;
using System.IO;
using System.Text;
using System.Net;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System;
using log4net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Schema;

using Beans.Interfacce;
using Beans.Beans;
using Utility;
using Beans.Commons;
using DAO.Millewin;
using HL7Parser;
using MilleBridge.Queue;
using CupLazio.AppuntamentoService;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Cryptography;
using Elvetia.NORVATEC.Contract;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using HL7Parser.Data;
using HL7Parser.Utilities;

namespace CupLazio
{
    /// <summary>
    /// Holds per-instance state set by Init (the IMillewin handle and the credentials) plus the
    /// mapped configuration, so one instance serves both booking and cancellation for the same
    /// user.
    /// </summary>
    public class PluginCupLazio: INorvatecPrenotazioneCup
    {
        /// <summary>
        /// Source of patient and professional records. It is null until Init runs, and Manager uses
        /// it before its try block.
        /// </summary>
        private IMillewin _millewin = null;
        private static ILog logger = LogManager.GetLogger(typeof(PluginCupLazio));

        protected const string CRLF = "\r\n";

        /// <summary>
        /// Credentials loaded by Init and copied into every request. CupService rejects a request
        /// whose userName or userPassword is still null, and that exception ends in the generic
        /// error box.
        /// </summary>
        private string username = null;
        private string password = null;
        public void Init(IMillewin millewin)
        {
            this._millewin = millewin;

            // Fetches the stored credentials under the "LAZIO" key for the current user. The
            // certificate returned through the out parameter is not kept.
            var cred = EncryptedCredentialsWrapper.GetCredenziali("LAZIO", false, string.Empty, _millewin.User, out X509Certificate2 certificatobase64, "_uid", true);
            username = cred.Username;
            password = cred.Password;
        }

        /// <summary>
        /// Returns the directory holding the executing assembly, so the config file is looked up
        /// next to the plugin DLL rather than in the current working directory.
        /// </summary>
        private static string AppPath()
        {
            return (new FileInfo(Assembly.GetExecutingAssembly().Location)).Directory.ToString();
        }

        /// <summary>
        /// Opened when the instance is constructed. It supplies the named client endpoint sections
        /// (AppuntamentoPort, AnnullaPrenotazionePort) that ConfigurationChannelFactory reads,
        /// while the address itself is replaced at call time.
        /// </summary>
        private System.Configuration.Configuration LazioConfiguration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = String.Format(@"{0}\LazioCom.dll.config", AppPath()) },
                            ConfigurationUserLevel.None);


        /// <summary>
        /// Runs the two-step booking: reserve, let the user pick, then book. print_promemoria is
        /// left true and app_msg stays empty on every path; service and decoding failures inside
        /// the try end in a message box rather than an exception.
        /// </summary>
        public void Manager(QueueRow prescription_row, out bool print_promemoria, out string app_msg)
        {
            app_msg = string.Empty;
            print_promemoria = true; //se false elimina il premimeoria da stampare!

            // A 22-character PatientId is converted with StringToHex before lookup, and any other
            // length is used as is. The patient and professional lookups run outside the try, so a
            // failure there reaches the caller.
            string pzid = prescription_row.PatientId.Length == 22 ? prescription_row.PatientId.StringToHex() : prescription_row.PatientId;
            string data = prescription_row.DataInt;

            // dati del paz e del med
            Paziente pz = this._millewin.GetPaziente(pzid);
            User doc = this._millewin.GetProfessionista(IdMwUser.GetIdMw(prescription_row.SenderId));
            try
            {
                PrenotazioneRequest prenotazioneRequest = new PrenotazioneRequest();
                // A null CodiceFiscale, Assistenza.Codice or Nre set here makes CupService throw
                // MissingFieldException, which the catch below turns into the generic error box.
                prenotazioneRequest.cfAssistito = pz.CodiceFiscale;
                prenotazioneRequest.cfMedico = doc.CodiceFiscale;
                prenotazioneRequest.codiceAslCompetenza = pz.Assistenza.Codice;
                prenotazioneRequest.nre = prescription_row.Nre;
                prenotazioneRequest.oscuramentoFSE = "0";
                // Falls back to Cellulare only when Telefono is exactly the empty string; a null
                // Telefono is passed on as null.
                prenotazioneRequest.telefonoAssistito = (pz.Telefono == string.Empty) ? pz.Cellulare : pz.Telefono;
                prenotazioneRequest.userName = username;
                prenotazioneRequest.userPassword = password;

                // The same request object is reused for the booking call below, so both steps send
                // matching credentials and fiscal codes.
                esitoRiservaAppuntamento resp = CupService.RiservaAppuntamento(prenotazioneRequest, LazioConfiguration);

                // Any non-negative codiceEsito is treated as success. Negative values show the
                // service's coded messages instead.
                if (resp.codiceEsito >= 0)
                {
                    // The dialog is disposed when the using block ends, after its selection has
                    // been read.
                    using (CupSlotViewer f = new CupSlotViewer())
                    {
                        //aggiungiamo le proposte riservate e quelle disponibili ricevute dal server del lazio per la scelta dell'utente
                        SQR_S25_SCHEDULE s25 = new SQR_S25_SCHEDULE();
                        s25.Header = new SQR_S25_HEADER();

                        // The header carries the reservation's request code and outcome text.
                        // resp.codiceRichiesta is needed again for the booking call.
                        s25.Header.DisponibilitaCodice = resp.codiceRichiesta;
                        s25.Header.DisponibilitaDescrizione = resp.descrizioneEsito;

                        s25.Header.Nre = resp.parametri.nre;
                        s25.Header.RiferimentoTelefonico = resp.parametri.telefono; ;

                        s25.RESOURCES = new List<SQR_S25_RESOURCES>();

                        // Maps each proposal id to its service code, because the dialog returns
                        // only the chosen proposal while the booking call needs both. Add throws
                        // on a repeated idAppuntamento, and that exception lands in the outer
                        // catch.
                        Dictionary<string, string> codici_prestazioni = new Dictionary<string, string>();

                        // Reserved appointments are added first and tagged "(Riservato)" in ID.
                        // codiceProposta keeps the bare id used for the dictionary lookup.
                        foreach (appuntamento a in resp.appuntamentiRiservati)
                        {
                            SQR_S25_RESOURCES r = new SQR_S25_RESOURCES();
                            r.codiceProposta = a.idAppuntamento;

                            r.ID = a.idAppuntamento + " (Riservato)";

                            //locazione
                            r.LOCATIONS = new SortedList<string, SQR_S25_LOCATION_RESOURCE>();
                            // Sede and indirizzo are joined on two lines for display. The new Guid
                            // gives each location and service a distinct ID.
                            r.LOCATIONS.Add("1", new SQR_S25_LOCATION_RESOURCE() { ID = Guid.NewGuid().ToString(), PRESIDIO_DESCRIZIONE = a.sede + Environment.NewLine + a.indirizzo });

                            //servizi
                            r.SERVICES = new SortedList<string, SQR_S25_SERVICE>();

                            // The description is left empty; the code and the date come straight
                            // from the appointment.
                            r.SERVICES.Add("1", new SQR_S25_SERVICE() { ID = Guid.NewGuid().ToString(), PRESTAZIONE_CODICE = a.idPrestazione, CVPcode = a.idPrestazione, PRESTAZIONE_DATA = a.data, PRESTAZIONE_DESCRIZIONE = "" });

                            codici_prestazioni.Add(r.codiceProposta, a.idPrestazione);
                            s25.RESOURCES.Add(r);
                        }

                        // Each reserved slot uses key "1". For available slots a_count starts at 1
                        // and is incremented before use, so the first gets "2" and the second "3".
                        // Every resource has its own SortedList, so these keys never collide.
                        int a_count = 1;

                        foreach (appuntamento a in resp.appuntamentiDisponibili) // visualizziamo i ticket disponibili
                        {
                            a_count++;
                            SQR_S25_RESOURCES r = new SQR_S25_RESOURCES(); // ticket (appuntamento)
                            r.codiceProposta = a.idAppuntamento;
                            r.ID = a.idAppuntamento + " (Disponibile)";

                            //locazione
                            r.LOCATIONS = new SortedList<string, SQR_S25_LOCATION_RESOURCE>();
                            r.LOCATIONS.Add(a_count.ToString(), new SQR_S25_LOCATION_RESOURCE() { ID = Guid.NewGuid().ToString(), PRESIDIO_DESCRIZIONE = a.sede + Environment.NewLine + a.indirizzo }); // presidio sanitario

                            //servizi
                            r.SERVICES = new SortedList<string, SQR_S25_SERVICE>();

                            r.SERVICES.Add(a_count.ToString(), new SQR_S25_SERVICE() { ID = Guid.NewGuid().ToString(), PRESTAZIONE_CODICE = a.idPrestazione, CVPcode = a.idPrestazione, PRESTAZIONE_DATA = a.data, PRESTAZIONE_DESCRIZIONE = "" });

                            codici_prestazioni.Add(r.codiceProposta, a.idPrestazione);
                            s25.RESOURCES.Add(r);
                        }



                        // Hands the built schedule to the viewer. After OK, f.Resources holds the
                        // resource the user picked.
                        f.setData(s25);

                        // Cancelling or closing the dialog books nothing and leaves the row
                        // untouched; the reservation result is dropped.
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            // The indexer throws KeyNotFoundException if the viewer returns a
                            // proposal code not built above.
                            string codicePrestazione = codici_prestazioni[f.Resources.codiceProposta];
                            // Confirms the chosen slot and ties it to the earlier reservation
                            // through codiceRichiesta.
                            esitoPrenotazioneAppuntamento resp2 = CupService.PrenotazioneAppuntamento(
                                prenotazioneRequest,
                                resp.codiceRichiesta,
                                f.Resources.codiceProposta,
                                codicePrestazione,
                                LazioConfiguration);

                            // A negative outcome from the booking call stores nothing and shows a
                            // warning. The row is left as it was before the booking.
                            if (resp2.codiceEsito >= 0)
                            {
                                // A DAO with cloned connection parameters is opened just for this
                                // update and disposed after it.
                                using (AdoQueueDao dao = new AdoQueueDao(GlobalsNorvatec.BackEnd.CloneToDbConnectionParams()))
                                {

                                    // The PDF bytes are base64-encoded and wrapped in a
                                    // printStream element of type pdf. That string is the value
                                    // stored under CupDocument.
                                    string pdfstream = Utility.GenericUtils.base64Encode(resp2.documentoPDF);
                                    string pdfXML = "<printStream><type>pdf</type><value>" + pdfstream + "</value></printStream>";

                                    // DataExt is decoded, extended and re-encoded so existing
                                    // parameters are kept. CupDocument and CupReservation are the
                                    // keys Cancellation later removes.
                                    Dictionary<string, QueueParameter> prmPrescrizione2 = prescription_row.DataExt.DecodeParameters();
                                    prmPrescrizione2.AddParameter("CupDocument", pdfXML);
                                    prmPrescrizione2.AddParameter("CupReservation", "yes");
                                    prescription_row.DataExt = prmPrescrizione2.EncodeParameters();
                                    // app_msg is still empty here, so Note is set to the empty
                                    // string.
                                    prescription_row.Note = app_msg;

                                    dao.Update(prescription_row);
                                }
                            }
                            else
                            {
                                TopMostMessageBox.Show($"Attenzione!{CRLF}Prenotazione non effettuata (codice esito {resp2.codiceEsito}).", "Prenotazione CUP Lazio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                        }
                    }
                }
                else
                {
                    // Builds one line per coded message as value(code); for example, Value "X" and
                    // codice "12" give "X(12)" plus CRLF. With no messages, the warning shows only
                    // its first line.
                    string messaggi = string.Empty;
                    if (resp.messaggi != null && resp.messaggi.Length > 0)
                    {
                        foreach (codedMessage m in resp.messaggi)
                        {
                            messaggi += m.Value + "(" + m.codice + ")" + CRLF;
                        }
                    }
                    TopMostMessageBox.Show($"Attenzione!{CRLF}{messaggi}", "Prenotazione CUP Lazio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, not the full exception.
                logger.Error(ex.Message);
                TopMostMessageBox.Show("Errore nella decodifica della risposta del servizio prenotazione.", "CUP Lazio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Returns true only when the cancellation service answers with a non-negative codiceEsito
        /// and the row has been updated. Every other path shows a message and returns false.
        /// </summary>
        public bool Cancellation(QueueRow prescription_row)
        {
            try
            {
                // Uses the same id conversion and lookups as Manager, but inside the try, so a
                // lookup failure returns false instead of propagating.
                string pzid = prescription_row.PatientId.Length == 22 ? prescription_row.PatientId.StringToHex() : prescription_row.PatientId;
                string data = prescription_row.DataInt;

                // dati del paz e del med
                Paziente pz = this._millewin.GetPaziente(pzid);
                User doc = this._millewin.GetProfessionista(IdMwUser.GetIdMw(prescription_row.SenderId));

                AnnullaPrenotazioneRequest req = new AnnullaPrenotazioneRequest();
                req.cfAssistito = pz.CodiceFiscale;
                req.cfMedico = doc.CodiceFiscale;
                req.nre = prescription_row.Nre;
                req.userName = username;
                req.userPassword = password;

                // AnnullaPrenotazione turns call failures into codiceEsito -2. Most network errors
                // therefore reach the else branch, with the exception message as descrizioneEsito,
                // rather than the catch.
                AnnullaPrenotazioneResponse resp = CupService.AnnullaPrenotazione(req, LazioConfiguration);

                if (resp.codiceEsito >= 0)
                {
                    //Remove document from db
                    using (AdoQueueDao dao = new AdoQueueDao(GlobalsNorvatec.BackEnd.CloneToDbConnectionParams()))
                    {
                        // Removes the two keys Manager added. Dictionary.Remove on an absent key
                        // changes nothing, so a row without them is still updated.
                        Dictionary<string, QueueParameter> prmPrescrizione = prescription_row.DataExt.DecodeParameters();
                        prmPrescrizione.Remove("CupDocument");
                        prmPrescrizione.Remove("CupReservation");
                        prescription_row.DataExt = prmPrescrizione.EncodeParameters();

                        dao.Update(prescription_row);
                    }

                    TopMostMessageBox.Show($"Prenotazione con NRE {resp.nre} annullata con successo.", "CUP Lazio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                else
                {
                    TopMostMessageBox.Show($"Errore nell'annulamento della prenotazione:{CRLF} - { resp.descrizioneEsito}", "CUP Lazio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised before or around the call end here and return false, including
                // a MissingFieldException from request validation.
                logger.Error(ex);
                TopMostMessageBox.Show("Errore nella decodifica della risposta del servizio prenotazione.", "CUP Lazio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// This overload always throws NotSupportedException.
        /// </summary>
        public void Manager(QueueRow prescription_row, List<QueueRow> prescrizioniSelezionate, out bool print_promemoria, out string app_msg)
        {
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// Plain carrier for the values Manager collects. CupService maps them onto the generated
    /// service parameter types.
    /// </summary>
    class PrenotazioneRequest
    {
        public string userName { get; set; }
        public string userPassword { get; set; }
        public string cfMedico { get; set; }
        public string codiceAslCompetenza { get; set; }
        public string nre { get; set; }
        public string cfAssistito { get; set; }
        public string oscuramentoFSE { get; set; }
        public string telefonoAssistito { get; set; }
    }

    /// <summary>
    /// Carrier for a cancellation. Unlike PrenotazioneRequest, it has no ASL code, phone or FSE
    /// flag.
    /// </summary>
    class AnnullaPrenotazioneRequest
    {
        public string userName { get; set; }
        public string userPassword { get; set; }
        public string cfMedico { get; set; }
        public string nre { get; set; }
        public string cfAssistito { get; set; }
    }

    class PrenotazioneResponse
    {
        public int codiceEsito { get; set;}
        public string descrizioneEsito { get; set; }
        public string nre { get; set; }
        public string tipoDocumento { get; set; }
        public byte[] documentoPDF { get; set; }
    }

    /// <summary>
    /// Result built by AnnullaPrenotazione, either from the service receipt or from a caught
    /// exception with codiceEsito -2.
    /// </summary>
    class AnnullaPrenotazioneResponse
    {
        public int codiceEsito { get; set; }
        public string descrizioneEsito { get; set; }
        public string nre { get; set; }
    }

    /// <summary>
    /// Static wrappers around the generated channels. Each validates the request, resolves the
    /// endpoint, sets credentials and a Basic Authorization header, and encrypts the patient fiscal
    /// code. It then makes the call and logs the request and response as XML.
    /// </summary>
    class CupService
    {
        private static ILog logger = LogManager.GetLogger(typeof(CupService));

        /// <summary>
        /// Returns the reservation outcome or throws. A null request throws MissingMemberException,
        /// a null field throws MissingFieldException, and call failures are rethrown after logging.
        /// </summary>
        internal static esitoRiservaAppuntamento RiservaAppuntamento(PrenotazioneRequest prenotazioneRequest, System.Configuration.Configuration LazioConfiguration)
        {
            esitoRiservaAppuntamento resp = null;
            // congruenza della richiesta
            if (prenotazioneRequest == null) throw new MissingMemberException("prenotazioneReques nulla");
            if (prenotazioneRequest.cfAssistito == null) throw new MissingFieldException("cfAssistito nullo");
            if (prenotazioneRequest.cfMedico == null) throw new MissingFieldException("cfMedico nullo");
            if (prenotazioneRequest.codiceAslCompetenza == null) throw new MissingFieldException("codiceAslCompetenza nulla");
            if (prenotazioneRequest.nre == null) throw new MissingFieldException("nre nullo");
            if (prenotazioneRequest.userName == null) throw new MissingFieldException("userName nullo");
            if (prenotazioneRequest.userPassword == null) throw new MissingFieldException("userPassword nulla");

            // The built-in address is used unless the LAZIO_Servizi_CUP_Endpoint property is
            // non-empty.
            string ep_url = "https://service.regione.lazio.it/medbase-ws/ws/appuntamento";
            string prm_url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "LAZIO_Servizi_CUP_Endpoint", "");
            if (!string.IsNullOrEmpty(prm_url))
                ep_url = prm_url;

            // ServicePointManager settings are process-wide, so this callback and the protocol set
            // below also apply to later HTTPS connections in the process. The callback accepts a
            // server certificate only when there are no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            ServicePointManager.SecurityProtocol =  SecurityProtocolType.Tls|SecurityProtocolType.Tls11|SecurityProtocolType.Tls12;

            // Binding and behaviour come from the AppuntamentoPort section in LazioConfiguration;
            // only the address is replaced with ep_url.
            using (ConfigurationChannelFactory<CupLazio.AppuntamentoService.AppuntamentoSEIChannel> cf = new ConfigurationChannelFactory<CupLazio.AppuntamentoService.AppuntamentoSEIChannel>("AppuntamentoPort", LazioConfiguration, null))
            {
                cf.Credentials.UserName.UserName = prenotazioneRequest.userName;
                cf.Credentials.UserName.Password = prenotazioneRequest.userPassword;
                cf.Endpoint.Address = new EndpointAddress(ep_url);

                ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging();

                CupLazio.AppuntamentoService.AppuntamentoSEIChannel f = cf.CreateChannel();

                parametriRiservaAppuntamento parRis = new parametriRiservaAppuntamento();
                riservaRequest risreq = new riservaRequest(parRis);

                // The patient fiscal code is passed through MilleUtils.EncryptBase64 with the RSA
                // public key of a certificate from CertManager. cfMedico and codiceAslCompetenza
                // are checked above but not sent in this call.
                RSACryptoServiceProvider rsa_pub = (RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\SpaCF.cer").PublicKey.Key;
                parRis.codiceFiscale = MilleUtils.EncryptBase64(rsa_pub, prenotazioneRequest.cfAssistito);

                parRis.nre = prenotazioneRequest.nre;
                parRis.telefono = prenotazioneRequest.telefonoAssistito;

                try
                {
                    //start new opresponsescope
                    var requestMessage = new HttpRequestMessageProperty();

                    // Builds the header by hand from the same credentials: "user:pass" is
                    // ASCII-encoded, then base64. For example, user ab and password cd give "Basic
                    // YWI6Y2Q=".
                    requestMessage.Headers[System.Net.HttpRequestHeader.Authorization] = "Basic " +
                       Convert.ToBase64String(Encoding.ASCII.GetBytes(cf.Credentials.UserName.UserName + ":" + cf.Credentials.UserName.Password));

                    // OperationContextScope makes OperationContext.Current refer to this channel,
                    // so the HTTP property set next is attached to the outgoing riserva message.
                    // The call must stay inside this scope.
                    using (new OperationContextScope(f))
                    {
                        OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                        resp = f.riserva(risreq).riservaAppuntamentoResponse;
                    }
                }
                catch (Exception ex)
                {
                    // Aborts the channel, then throws the inner FaultException (or other inner
                    // exception) in place of the wrapper. With no inner exception, the original is
                    // rethrown with its stack trace.
                    logger.Error(ex);
                    f.Abort();
                    if (ex.InnerException is FaultException)
                        throw (FaultException)ex.InnerException;

                    if (ex.InnerException != null)
                        throw ex.InnerException;

                    throw;
                }
                finally
                {
                    // Runs on success and failure alike: closes the channel and logs request and
                    // response. resp is null after a failure, so ToXml logs an empty string for
                    // it.
                    f.Close();
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(ToXml(risreq), "LAZIO", MethodBase.GetCurrentMethod().Name, ".xml", false);
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ToXml(resp), "LAZIO", MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }

            return resp;
        }


        /// <summary>
        /// Books one slot, identified by the reservation's codiceRichiesta plus the chosen
        /// appointment and service codes. Returns the booking outcome, whose documentoPDF Manager
        /// stores.
        /// </summary>
        internal static esitoPrenotazioneAppuntamento PrenotazioneAppuntamento(PrenotazioneRequest prenotazioneRequest, string codiceRichiesta, string codiceAppuntamento, string codicePrestazione, System.Configuration.Configuration LazioConfiguration)
        {
            esitoPrenotazioneAppuntamento resp = null;
            // congruenza della richiesta
            if (prenotazioneRequest == null) throw new MissingMemberException("prenotazioneReques nulla");
            if (prenotazioneRequest.cfAssistito == null) throw new MissingFieldException("cfAssistito nullo");
            if (prenotazioneRequest.cfMedico == null) throw new MissingFieldException("cfMedico nullo");
            if (prenotazioneRequest.codiceAslCompetenza == null) throw new MissingFieldException("codiceAslCompetenza nulla");
            if (prenotazioneRequest.nre == null) throw new MissingFieldException("nre nullo");
            if (prenotazioneRequest.userName == null) throw new MissingFieldException("userName nullo");
            if (prenotazioneRequest.userPassword == null) throw new MissingFieldException("userPassword nulla");

            string ep_url = "https://service.regione.lazio.it/medbase-ws/ws/appuntamento";
            string prm_url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "LAZIO_Servizi_CUP_Endpoint", "");
            if (!string.IsNullOrEmpty(prm_url))
                ep_url = prm_url;

            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            using (ConfigurationChannelFactory<CupLazio.AppuntamentoService.AppuntamentoSEIChannel> cf = new ConfigurationChannelFactory<CupLazio.AppuntamentoService.AppuntamentoSEIChannel>("AppuntamentoPort", LazioConfiguration, null))
            {
                cf.Credentials.UserName.UserName = prenotazioneRequest.userName;
                cf.Credentials.UserName.Password = prenotazioneRequest.userPassword;
                cf.Endpoint.Address = new EndpointAddress(ep_url);

                ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging();

                CupLazio.AppuntamentoService.AppuntamentoSEIChannel f = cf.CreateChannel();

                parametriPrenotazioneAppuntamento parPren = new parametriPrenotazioneAppuntamento();
                RSACryptoServiceProvider rsa_pub = (RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\SpaCF.cer").PublicKey.Key;
                parPren.codiceFiscale = MilleUtils.EncryptBase64(rsa_pub, prenotazioneRequest.cfAssistito);
                parPren.nre = prenotazioneRequest.nre;
                parPren.oscuramentoFSE = prenotazioneRequest.oscuramentoFSE;
                parPren.telefono = prenotazioneRequest.telefonoAssistito;
                parPren.codiceRichiesta = codiceRichiesta;

                // The appointments array always holds exactly one entry, the slot picked by the
                // user.
                parPren.appuntamenti = new appuntamento[1];
                parPren.appuntamenti[0] = new appuntamento();
                parPren.appuntamenti[0].idAppuntamento = codiceAppuntamento;
                parPren.appuntamenti[0].idPrestazione = codicePrestazione;

                try
                {
                    //start new opresponsescope
                    var requestMessage = new HttpRequestMessageProperty();

                    requestMessage.Headers[System.Net.HttpRequestHeader.Authorization] = "Basic " +
                       Convert.ToBase64String(Encoding.ASCII.GetBytes(cf.Credentials.UserName.UserName + ":" + cf.Credentials.UserName.Password));

                    using (new OperationContextScope(f))
                    {
                        OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                        prenotaRequest prenReq = new prenotaRequest(parPren);
                        resp = f.prenota(prenReq).prenotaAppuntamentoResponse;
                    }
                }
                catch (Exception ex)
                {
                    // Logs and rethrows; Manager's catch then shows the generic error box.
                    logger.Error(ex);
                    throw ex;
                }
                finally
                {
                    // Logs parPren itself rather than the prenotaRequest wrapper. resp is still
                    // null if the call failed.
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(ToXml(parPren), "LAZIO", MethodBase.GetCurrentMethod().Name, ".xml", false);
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ToXml(resp), "LAZIO", MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }

            return resp;
        }


        /// <summary>
        /// Serializes any object with XmlSerializer for its runtime type and returns the XML text.
        /// Null gives an empty string, so the logging calls can pass a response that was never
        /// received.
        /// </summary>
        public static string ToXml(Object objToSerialize)
        {
            if (objToSerialize == null)
                return string.Empty;

            XmlSerializer reqSerializer = new XmlSerializer(objToSerialize.GetType());

            /* Attenzione a XmlTextWriter - il parametro SET ha l'encoding settato a UTF-16 che andrebbe sostituito */
            using (StringWriter strWriter = new StringWriter())
            {
                reqSerializer.Serialize(strWriter, objToSerialize);
                return strWriter.ToString();
            }
        }


        /// <summary>
        /// Unlike the other two calls, it never rethrows call failures. Any exception inside the
        /// try is reported as codiceEsito -2, with the exception message and the request's nre;
        /// validation failures above still throw.
        /// </summary>
        internal static AnnullaPrenotazioneResponse AnnullaPrenotazione(AnnullaPrenotazioneRequest annullaPrenotazioneRequest, System.Configuration.Configuration LazioConfiguration)
        {
            // congruenza della richiesta
            if (annullaPrenotazioneRequest == null) throw new MissingMemberException("prenotazioneReques nulla");
            if (annullaPrenotazioneRequest.cfAssistito == null) throw new MissingFieldException("cfAssistito nullo");
            if (annullaPrenotazioneRequest.cfMedico == null) throw new MissingFieldException("cfMedico null0");
            if (annullaPrenotazioneRequest.nre == null) throw new MissingFieldException("nre nullo");
            if (annullaPrenotazioneRequest.userName == null) throw new MissingFieldException("userName nullo");
            if (annullaPrenotazioneRequest.userPassword == null) throw new MissingFieldException("userPassword nulla");

            AnnullaPrenotazioneResponse resp = new AnnullaPrenotazioneResponse();

            // Uses its own built-in address, the LAZIO_Servizi_CUP_Annullamento_Endpoint property
            // and the AnnullaPrenotazionePort endpoint section.
            string ep_url = "https://service.regione.lazio.it/medbase-ws/ws/AnnullaPrenotazione";
            string prm_url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "LAZIO_Servizi_CUP_Annullamento_Endpoint", "");
            if (!string.IsNullOrEmpty(prm_url))
                ep_url = prm_url;

            using (ConfigurationChannelFactory<CupLazio.AnnullaPrenotazione.AnnullaPrenotazioneChannel> cf = new ConfigurationChannelFactory<CupLazio.AnnullaPrenotazione.AnnullaPrenotazioneChannel>("AnnullaPrenotazionePort", LazioConfiguration, null))
            {
                cf.Credentials.UserName.UserName = annullaPrenotazioneRequest.userName;
                cf.Credentials.UserName.Password = annullaPrenotazioneRequest.userPassword;
                cf.Endpoint.Address = new EndpointAddress(ep_url);

                ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging();

                CupLazio.AnnullaPrenotazione.AnnullaPrenotazioneChannel f = cf.CreateChannel();

                CupLazio.AnnullaPrenotazione.annullamentoPrenotazioneRichiesta annullacontents = new CupLazio.AnnullaPrenotazione.annullamentoPrenotazioneRichiesta();
                RSACryptoServiceProvider rsa_pub = (RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\SpaCF.cer").PublicKey.Key;
                // Only cfAssistito is encrypted; cfMedico and nre are sent as given.
                annullacontents.cfAssistito= MilleUtils.EncryptBase64(rsa_pub, annullaPrenotazioneRequest.cfAssistito);
                annullacontents.cfMedico = annullaPrenotazioneRequest.cfMedico;
                annullacontents.nre = annullaPrenotazioneRequest.nre;

                // SecurityProtocol is not set in this method, so the protocol in effect is
                // whatever the process holds at this point, possibly set by an earlier reservation
                // call.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

                CupLazio.AnnullaPrenotazione.annullaPrenotazioneResponse response = null;
                try
                {
                    var requestMessage = new HttpRequestMessageProperty();

                    requestMessage.Headers[System.Net.HttpRequestHeader.Authorization] = "Basic " +
                       Convert.ToBase64String(Encoding.ASCII.GetBytes(cf.Credentials.UserName.UserName + ":" + cf.Credentials.UserName.Password));

                    using (new OperationContextScope(f))
                    {
                        OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                        CupLazio.AnnullaPrenotazione.annullaPrenotazione1 ann1 = new CupLazio.AnnullaPrenotazione.annullaPrenotazione1(annullacontents);
                        response = f.annullaPrenotazione(ann1);

                        // Copies the receipt fields into the local response type. A null receipt
                        // throws here and is mapped to -2 by the catch.
                        resp.codiceEsito = response.ricevutaAnnullamentoPrenotazione.codiceEsito;
                        resp.descrizioneEsito = response.ricevutaAnnullamentoPrenotazione.descrizioneEsito;
                        resp.nre = response.ricevutaAnnullamentoPrenotazione.nre;
                    }

                }
                catch (Exception ex)
                {
                    resp.codiceEsito = -2;
                    resp.descrizioneEsito = ex.Message;
                    resp.nre = annullaPrenotazioneRequest.nre;
                    logger.Error(ex);
                }
                finally
                {
                    // response stays null when the call threw, and ToXml then logs an empty string
                    // for it.
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(ToXml(annullacontents), "LAZIO", MethodBase.GetCurrentMethod().Name, ".xml", false);
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ToXml(response),"LAZIO", MethodBase.GetCurrentMethod().Name, ".xml", false);
                }
            }

            return resp;
        }
    }
}
