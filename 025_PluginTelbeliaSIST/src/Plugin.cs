/*
 * Reads pending queue rows of five transmission types for the current user and sends each one to
 * the SIST services through the PridaLix Main object. The sends cover signed prescriptions,
 * prescription cancellations, and illness certificates (creation, correction, cancellation).
 * DoWork drives the whole run. It creates Main only when there is work, opens the SIST session
 * once and keeps it through the SistConnected flag, and picks a helper by ProjectName and Subtype.
 * It then marks the row "S", or maps the exception to an "E" or "W" status and a notification. The
 * helpers share SIST, SistConnected and _connectionParams, and the certificate paths read patient
 * consents with SQL on autorizzazioni. Init runs a one-time post-setup step guarded by a marker
 * file, and CleanupData removes old rows from the queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Elvetia.Queue.Consumer;
using log4net;
using MilleBridge;
using MilleBridge.Queue;
using System.Xml;
using Eu.Teltaza.MilleCommons.Utility;
using System.Xml.Linq;
using Utility;
using System.ServiceModel;
using Beans;
using PridaLix;
using Elvetia.Millewin.Contract;
using System.Security;
using DAO;
using DAO.Millewin;
using System.Net;
using System.Data.Common;
using System.Data;
using Beans.Commons;
using Plugin_Telbelia_SIST.Properties;
using NotifyType = Eu.Teltaza.MilleCommons.Beans.NotifyType;
using TipoUtente = Eu.Teltaza.MilleCommons.Beans.TipoUtente;

namespace Plugin_Telbelia_SIST
{
    /// <summary>
    /// Implements the MainQueuePlugin hooks and keeps a single SIST session, with its connection
    /// flag, across successive calls of DoWork.
    /// </summary>
    public class Plugin : MainQueuePlugin
    {
       
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Plugin));
        /// <summary>
        /// Built from the DSN string when the object is constructed. It points at the Millewin
        /// database and is used by the patient adapter and the consent queries. It is separate from
        /// Connection, which is the queue database read through QueueConsumerDao.
        /// </summary>
        private DBConnectionParams _connectionParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
        /// <summary>
        /// Created lazily in DoWork, and only when the queue returned at least one row. Every
        /// helper that calls SIST.Servizi or InizializzaPridaLix relies on DoWork having created it
        /// first.
        /// </summary>
        private Main SIST;
        /// <summary>
        /// This stays true after the first successful initialisation, so later rows and ticks skip
        /// InizializzaPridaLix. Every send path checks it before calling SIST.Servizi.
        /// </summary>
        private bool SistConnected = false;
        public const string TIPO_TRASMISSIONE = "Integrazione_Telbelia";
        private DateTime _LoginTime;
        /// <summary>
        /// 60000 ms, or 60 s. DoWork switches to it after a network error on a prescription row, so
        /// the next check of the queue comes later.
        /// </summary>
        private const int _long_interval = 60000;
        /// <summary>
        /// 30000 ms, or 30 s. Init sets it, and DoWork sets it again after each row that completes
        /// without an exception.
        /// </summary>
        private const int _short_interval = 30000;
        private X509Certificate2 certFirma = null;

        /// <summary>
        /// MainInterface returns this control, and DoWork casts it back to ctrlMain to set the
        /// status colour, so it must remain a ctrlMain.
        /// </summary>
        public UserControl myMainInterface = new ctrlMain();

        public override void EnableService(bool bEnable)
        {
        }

        #region implementazione di abstr. method

        #region Proprietà...
        private IPluginHost myHost;
        public override IPluginHost Host
        {
            get
            {
                return myHost;
            }
            set
            {
                myHost = value;
            }
        }

        public override UserControl MainInterface
        {
            get
            {
                return myMainInterface;
            }
        }

        public override void CheckDataOnDemand()
        {
        }

        #endregion

        /// <summary>
        /// Elabora i dati da inviare, controllando il db in entrata
        /// </summary>
        protected override void DoWork()
        {
            // Reset for every row and read only in the per-row finally, where it chooses between
            // the success and the failure progress message.
            bool success = false;
            // Captured before the try, so the CLOSE_APP message in the outer finally is still sent
            // when the method returns early from inside the try.
            bool chiudi_app = false;

            Logger.Debug("Plugin SIST Check Queue");
            Logger.Debug("Lock Service: " + Plugin_Telbelia_SIST.Properties.Settings.Default.LockService.ToString());

            // While the LockService setting is true the method leaves before touching the status
            // colour or the queue. chiudi_app has not been set at that point, so no close message
            // is sent either.
            if (Plugin_Telbelia_SIST.Properties.Settings.Default.LockService)
                return;

            if (close_after_dispatching) chiudi_app = true;

            ctrlMain main_control = (ctrlMain)myMainInterface;
            try
            {
                // Yellow marks a check in progress. The outer finally restores Lime, including on
                // the early returns for a missing card reader and for network back-off.
                main_control.SetStatus(Color.Yellow);

                Logger.Debug("Connection: " + this.Connection?.ToString());
                // The DAO is disposed when this block ends. Every status update for the rows of
                // this run goes through it.
                using (QueueConsumerDao myDb = new QueueConsumerDao(Connection))
                {
                    List<string> tipi_trasmissione = new List<string>();
                    tipi_trasmissione.Add("TELBELIA");
                    tipi_trasmissione.Add("DEMAT_TELBELIA");
                    tipi_trasmissione.Add("SIST_DEL");
                    tipi_trasmissione.Add("SIST_INAIL");
                    tipi_trasmissione.Add("SIST_INPS");

                    // Only rows in state "N" or "E" are fetched. A row set to "E" below is
                    // therefore tried again on the next check, while "W", "S" and "X" rows are not
                    // fetched again.
                    List<string> stati = new List<string>();
                    stati.Add("N");
                    stati.Add("E");

                    // Limits the fetch to rows that belong to the IdMw of the logged-in user.
                    List<IdMwUser> lst_idmw_user = new List<IdMwUser>();
                    lst_idmw_user.Add(Globals.User.IdMw);

                    List<string> sortedFields = new List<string>();
                    sortedFields.Add("date_upd");

                    // Prendo le prescrizioni da inviare
                    Logger.Debug("myDB.Get");
                    // Fetches the rows that match the type, state and user lists, ordered by
                    // date_upd. The null arguments leave the remaining filters unset.
                    List<QueueEntry> entries = myDb.Get(tipi_trasmissione, stati, null, lst_idmw_user, null, sortedFields, null, null);
                    Logger.Debug("Plugin SIST Check Queue - Entries n° " + entries.Count().ToString());
                    int count_records_elaborati = 0;

                    // The card-reader check runs only when there is work. An empty queue never
                    // creates Main and never touches the reader.
                    if (entries.Count > 0)
                    {
                        if (SIST == null)
                        {
                            SIST = new Main();
                        }
                        // With no smart-card reader the method notifies and returns before
                        // processing any row. The rows keep their "N" or "E" state and are fetched
                        // again on the next check.
                        if (SIST.LettoreSmartCardAssente())
                        {
                            OnNotify(new NotifyArgs(NotifyType.Error, "Token Manager", "Dispositivo token assente. Riconnetterlo e riavviare l'applicazione."));
                            return;
                        }
                    }

                    foreach (QueueEntry row in entries)
                    {
                        // A failed initialisation leaves the flag false, so the next row, or the
                        // helper it calls, tries to connect again.
                        if (SistConnected==false)
                        {
                            SistConnected = SIST.InizializzaPridaLix(Globals.Millewin.User.CodiceFiscale, Globals.Millewin.User.CodiceRegionale, Globals.Millewin.User.CodiceAsl,false);
                        }

                        // Defaults to the current user's fiscal code. Each helper overwrites it
                        // through its out parameter with the row's doctor, and that value is what
                        // ResetCertificati uses in the catch. Out arguments are written through
                        // immediately, so a helper that throws after setting it to string.Empty
                        // leaves it empty.
                        string codFisMed = Globals.Millewin.User.CodiceFiscale;
                        string idPrescriz = string.Empty;

                        success = false;
                        try
                        {

                            #region Prescrizioni Errore S.I.S.T.
                            // A row whose stored response already holds one of two known error
                            // texts is parked as "W" and not sent again. The continue still runs
                            // the finally block, where the TIPO extension is reset for
                            // prescription rows, but it skips the two-second pause at the end of
                            // the loop.
                            if (!string.IsNullOrEmpty(row.Response))
                            {
                                if (row.Response.Contains("Contattare il supporto tecnico") || row.Response.Contains("Riferimento a un oggetto"))
                                {
                                    row.Status = "W";
                                    myDb.Update(row);
                                    success = true;
                                    continue;
                                }
                            }
                            #endregion

                            if (row.ProjectName == "TELBELIA" || row.ProjectName == "DEMAT_TELBELIA")
                            {
                                // DataSend holds the encoded business parameters of the
                                // prescription: the visibility flags, the ids and the base64
                                // prescription XML.
                                Dictionary<string, QueueParameter> BusinessData = row.DataSend.DecodeParameters();
                                // The comparison is case-sensitive, so only the exact text "true"
                                // sets the flag; "True" or an empty value gives false. The next
                                // line works the same way.
                                bool oscurataNelFSE = (BusinessData.GetParameter("Oscuramento") == "true") ? true : false;
                                bool soggettoMaggiorTutela = (BusinessData.GetParameter("Tutela") == "true") ? true : false;
                                byte[] cdaFirmato = row.Blob;
                                // With no stored signed document in Blob, the CDA is built from
                                // the prescription XML in the parameters and signed on the spot.
                                // The signed bytes are not written back to row.Blob, so every
                                // retry of such a row rebuilds and signs the document again.
                                if (row.Blob == null || row.Blob.Length == 0)
                                {
                                    //l'xml è assente - generiamo a partire dal blob
                                    string prescrizioneInfor = BusinessData.GetParameter("IdImpegnativaMw");
                                    string idAssistito = BusinessData.GetParameter("IdAssistitoMw");
                                    // PublImpegnativa is base64 text decoded as ISO-8859-1. When
                                    // it decodes to an empty string, the preview variant is used
                                    // instead and the professionals are added to it.
                                    string xmlMwPrescription = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(BusinessData.GetParameter("PublImpegnativa")));
                                    if (string.IsNullOrEmpty(xmlMwPrescription))
                                    {
                                        //se la prescrizione non contiene il medico titolare lo aggiungo in coda
                                        xmlMwPrescription = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(BusinessData.GetParameter("PublImpegnativaPerAnteprimaPromemoria")));
                                        xmlMwPrescription = AddProfessionistiToXmlMwPrescription(xmlMwPrescription);
                                    }
                                    //personalizzo i dati degli utenti
                                    if (!xmlMwPrescription.Contains("MEDICO_INVIANTE"))
                                        xmlMwPrescription = AddProfessionistiToXmlMwPrescription(xmlMwPrescription);

                                    // NRE and PROTOCOLLO come from the extended data stored on the
                                    // prescription. Everything from the first '-' onward is
                                    // dropped from the NRE; for example, "A1-2" becomes "A1".
                                    string nre = Globals.Millewin.GetExtendedImpegnativa(idAssistito, prescrizioneInfor, "NRE");
                                    if (nre.Contains("-")) nre = nre.Split('-')[0];
                                    string protocollo = Globals.Millewin.GetExtendedImpegnativa(idAssistito, prescrizioneInfor, "PROTOCOLLO");
                                    string tutela = BusinessData.GetParameter("Tutela");
                                    // Unlike the flag read above, this test ignores case. It maps
                                    // the value to "V" for true and "N" for anything else, the
                                    // form CreaCda receives.
                                    if (tutela.ToLower() == "true") tutela = "V"; else tutela = "N";
                                    // The CDA is built from the prescription XML, the NRE, the
                                    // protocol, the tutela code and the current user's name and
                                    // ASL data, and then signed. Only the signed bytes go on to
                                    // the send.
                                    cdaFirmato = Main.SignCda(Main.CreaCda(xmlMwPrescription, nre, protocollo, tutela, Globals.Millewin.User.Nome, Globals.Millewin.User.Cognome, Globals.Millewin.User.CodiceAsl, Globals.Millewin.User.CodiceRegione, false));
                                    //fine generazione
                                }
                                else
                                    cdaFirmato = row.Blob;
                                // A false return value is raised as an error, so the row counts as
                                // sent only when the outcome is OK.
                                if (!InviaPrescrizioneSIST_Demat(cdaFirmato, oscurataNelFSE, soggettoMaggiorTutela, row.Subtype))
                                    throw new Exception("Prescrizione non accettata dal servizio SIST.");
                                // Keeps any earlier response text after the OK prefix. For
                                // example, an earlier "timeout" becomes "OK - timeout".
                                row.Response = "OK - " + row.Response;
                                OnNotify(new NotifyArgs(NotifyType.Information, "Invio Prescrizioni SIST", "Prescrizione inviata con successo."));
                            }
                            #region SIST_DEL

                            else if (row.ProjectName == "SIST_DEL")
                            {
                                // The helper returns the row's doctor through codFisMed and throws
                                // when the cancellation is refused, so the OK response below is
                                // set only after an accepted cancellation.
                                EliminaPrescrizioneSIST(row, myDb,out codFisMed);
                                row.Response = "OK";
                            }
                            #endregion
                            #region SIST_INAIL

                            else if (row.ProjectName == "SIST_INAIL")
                            {
                                // The OID that the service returns for the registered certificate
                                // is kept in the response.
                                string oidDocumento = InviaCertificatoINAIL(row, myDb, out codFisMed);
                                row.Response = "OK - OID: " + oidDocumento;
                            }
                            #endregion
                            #region SIST_INPS

                            else if (row.ProjectName == "SIST_INPS")
                            {
                                string oidDocumento;
                                // "I" creates, "M" corrects and "D" cancels a certificate. Any
                                // other Subtype sends nothing, yet execution still falls through
                                // to status "S", with Response left unchanged.
                                switch (row.Subtype)
                                {
                                    case "I":
                                        oidDocumento = InviaCertificatoINPS(row, myDb, out codFisMed);
                                        row.Response = "OK INPS SIST CREAZIONE - OID: " + oidDocumento;
                                        break;
                                    case "M":
                                        //modifica certificato
                                        oidDocumento = InviaRettificaINPS(row, myDb, out codFisMed);
                                        row.Response = "OK INPS SIST RETTIFICA";
                                        break;
                                    case "D":
                                        //cancella
                                        oidDocumento = InviaAnnullamentoINPS(row, myDb, out codFisMed);
                                        row.Response = "OK INPS SIST CANCELLAZIONE";
                                        break;
                                    default:
                                        break;
                                }
                            }
                            #endregion

                            //per andare in over time aumentare l'intervallo dei check
                            SetTimerInterval(_short_interval);

                            // Reached only when no exception was thrown, so "S" always follows a
                            // completed dispatch path or a Subtype that sends nothing.
                            row.Status = "S";
                            myDb.Update(row);
                            success = true;
                        }
                        catch (Exception error)
                        {
                            // retCode holds the fault code name of a SOAP FaultException and stays
                            // empty for every other exception. The branches below are tested in
                            // order and only the first match applies, so a network message is
                            // handled before any code list is checked.
                            string retCode = string.Empty;
                            // Fault codes that mark the row "E", so it is retried on every later
                            // check. NullReferenceException is treated the same way.
                            List<string> LIST_CERRORI_ERRORE = "E000256,E000257,E000258,E000318,E000319,E000320,E000321,E000322,E100000,E000001".Split(',').ToList();
                            if (error is FaultException)
                            {
                                var faultException = (FaultException)error;
                                if (faultException.Code != null && !string.IsNullOrEmpty(faultException.Code.Name))
                                {
                                    retCode = faultException.Code.Name;
                                }
                            }
                            Logger.Error(error);
                            // Only the exact message "IMILLEWIN_EXCEPTION" matches. It parks the
                            // row as "W", with no notification.
                            if (error.Message.Equals("IMILLEWIN_EXCEPTION"))
                            {
                                row.Status = "W"; // Warning
                                row.Response = "Errore nella comunicazione con millewin (iMillewin)";
                                myDb.Update(row);
                            }
                            else if (error.Message.ToLower().Contains("azione annullata dall'utente"))
                            {
                                row.Status = "E";
                                row.Response = "Azione annullata dall'utente.";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "SIST", row.Response));
                            }
                            else if (retCode.Equals("E000290"))
                            {
                                row.Status = "E";
                                row.Response = "Certificato non valido.";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "SIST", row.Response));
                            }
                            else if (error.Message.ToLower().Contains("x509certificate expired"))
                            {
                                row.Status = "E";
                                row.Response = error.Message;
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "SIST", "Certificato smartcard (CNS) scaduto!"));
                            }
                            else if(error is WebException || error.Message.ToLower().Contains("impossibile risolvere il nome remoto") || error.Message.ToLower().Contains("could not be resolved") || error.Message.ToLower().Contains("timeout"))
                            {
                                row.Status = "E"; 
                                row.Response = error.Message + idPrescriz;
                                myDb.Update(row);
                                if ((row.ProjectName == "TELBELIA" || row.ProjectName == "DEMAT_TELBELIA") && !close_after_dispatching)
                                {
                                    SetTimerInterval(_long_interval);
                                    return;
                                }
                            }
                            else if (retCode.Equals("E900054") && row.ProjectName == "SIST_INPS")
                            {
                                row.Status = "W";
                                row.Response = error.Message;
                                myDb.Update(row);
                            }
                            else if (LIST_CERRORI_ERRORE.Contains(retCode) || error is NullReferenceException)
                            {
                                row.Status = "E";
                                row.Response = error.Message + " - " + idPrescriz;
                                myDb.Update(row);
                            }
                            else if (error.Message.ToLower().Contains("specificare un certificato"))
                            {
                                row.Status = "E";
                                row.Response = "Certificato non selezionato o non valido.";
                                row.RecordType = "X";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "SIST", row.Response));
                                ResetCertificati(codFisMed);
                            }
                            else if (error.Source == "System.Security" || error.Message.Contains("WSS1710") || error is CryptographicException)
                            {
                                row.Status = "E";
                                row.Response = error.Message;
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "SIST", "Smart card assente o non valida."));
                            }
                            else if (error.Message.ToLower().Contains("impossibile accedere alla scheda. pin errato.") || error.Message.ToLower().Contains(" pin "))
                            {
                                row.Status = "E";
                                row.Response = "PIN errato.";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "SIST", row.Response));
                                ResetCertificati(codFisMed);
                            }
                            else if (error.Message.ToLower().StartsWith("retry"))
                            {
                                if (row.DateIns.Value.Day == DateTime.Today.Day)
                                {
                                    row.Status = "E";
                                }
                                else
                                {
                                    row.Status = "W";
                                }
                                row.Response = error.Message;
                                myDb.Update(row);
                            }
                            else
                            {
                                row.Status = "W";
                                row.Response = error.Message + idPrescriz;
                                myDb.Update(row);
                                if (retCode != "E000279" && retCode != "E900000")
                                    OnNotify(new NotifyArgs(NotifyType.Error, "SIST", error.Message));
                            }
                        }
                        finally
                        {
                            // Among the five project types, only TELBELIA and DEMAT_TELBELIA contain
                            // "TELBELIA". Parked prescriptions get their TIPO extension set to "00".
                            if (row.Status == "W" && row.ProjectName.Contains("TELBELIA"))
                            {
                                Globals.Millewin.SetExtendedImpegnativa(row.CertificateName, row.PrescriptionId, "TIPO", "00");
                            }
                            // In close-after-dispatch mode each processed row, parked rows
                            // included, advances the "n of total" counter shown to the user.
                            if (close_after_dispatching)
                            {
                                count_records_elaborati += 1;
                                if (success)
                                {
                                    OnNotify(new NotifyArgs(NotifyType.Information, "SIST", "Prescrizione " + count_records_elaborati.ToString() + " di " + entries.Count.ToString() + " - Inviata con successo."));
                                }
                                else
                                {
                                    OnNotify(new NotifyArgs(NotifyType.Information, "SIST", "Tentativo di invio prescrizione " + count_records_elaborati.ToString() + " di " + entries.Count.ToString() + " - Invio fallito."));
                                }
                            }
                        }
                        // A two-second pause between rows. A continue or return inside the try
                        // skips it.
                        System.Threading.Thread.Sleep(2000);
                    }
                }
            }
            catch (Exception error)
            {
                // Catches failures outside the per-row handling, such as the queue fetch or the
                // card check. Only the stack trace is logged, and no row status changes.
                Logger.Error(error.StackTrace);
            }
            finally
            {
                // The close request names this plugin by _name and is sent after every row has
                // been handled or the loop has ended early.
                if (chiudi_app)
                {
                    OnSendMessage(new SendMessageArgs("CLOSE_APP|" + _name));
                }
                main_control.SetStatus(Color.Lime);
            }
        }

        // aggiunge i professionisti (medico titolare, firmatario, intestatario) all'xml della prescrizione
        private string AddProfessionistiToXmlMwPrescription(string xmlMwPrescription)
        {
            /* personalizzo dati professionisti */
            string xmlMwPrescriptionModificata = string.Empty;
            // Looks up each doctor by the id stored in the prescription's IMPEGNATIVA element and
            // writes that doctor's data under Intestazione. The note string is passed as the
            // element name and the long description as its nota attribute. For example, the first
            // block fills Intestazione/MEDICO_TITOLARE/@nota with "medico titolare del paziente".
            string tagProfessionista;
            string notaProfessionista;
            string notaProfessionistaPersonalizzata;
            User medico = null;
            User medicoFirmatario = null;
            User medicoIntestatario = null;
            try
            {
                XmlDocument xdMwPrescription = new XmlDocument();
                xdMwPrescription.LoadXml(xmlMwPrescription);
                string root = xdMwPrescription.DocumentElement.Name;
                //prima riga
                tagProfessionista = "id_medico_titolare_mw";
                notaProfessionista = "MEDICO_TITOLARE";
                notaProfessionistaPersonalizzata = "medico titolare del paziente";
                // The titular doctor is resolved through Millewin. A null result adds nothing,
                // because the writer below skips null professionals.
                IdMwUser idMedicoTitolare = IdMwUser.GetIdMw(MilleUtils.GetValue(xdMwPrescription, root + "/Elenco_impegnative/IMPEGNATIVA/" + tagProfessionista));
                medico = Globals.Millewin.GetProfessionista(idMedicoTitolare);
                AddProfessionistaToXdMwPrescription(medico, notaProfessionista, notaProfessionistaPersonalizzata, xdMwPrescription);
                //seconda riga
                tagProfessionista = "id_medico_firmatario_impegnativa_mw";
                notaProfessionista = "MEDICO_INVIANTE";
                notaProfessionistaPersonalizzata = "medico firmatario (nel caso di utenti collaboratori è il medico che appare nel timbro, negli altri casi è l'utente corrente)";
                IdMwUser idMedicoFirmatario = IdMwUser.GetIdMw(MilleUtils.GetValue(xdMwPrescription, root + "/Elenco_impegnative/IMPEGNATIVA/" + tagProfessionista));
                medicoFirmatario = Globals.Millewin.GetProfessionista(idMedicoFirmatario);
                AddProfessionistaToXdMwPrescription(medicoFirmatario, notaProfessionista, notaProfessionistaPersonalizzata, xdMwPrescription);

                //Intestatario
                notaProfessionista = "MEDICO_INTESTATARIO";
                notaProfessionistaPersonalizzata = "medico censito dalla ASL, INTESTATARIO dei lotti NRE (coincide con firmatario tranne che nel caso di sostituti ''puri'' non censiti)";
                // The intestatario is the signing doctor when that doctor is of type Medico or has
                // the "ho_miei_nre" option set to "true". Otherwise it is the titular doctor, when
                // that doctor has an IdMw. Otherwise no MEDICO_INTESTATARIO block is written.
                bool utenteConcreto = medicoFirmatario.Tipo == TipoUtente.Medico;
                bool utenteSostituitoInNre = Globals.Millewin.GetOpzionePerAssociante(medicoFirmatario.CodiceFiscale, "ho_miei_nre") == "true";
                bool utenteSostituitoManualmente = medico.IdMw != null;
                medicoIntestatario = (utenteConcreto ? medicoFirmatario : (utenteSostituitoInNre ? medicoFirmatario : (utenteSostituitoManualmente ? medico : null)));
                if (medicoIntestatario != null)
                {
                    AddProfessionistaToXdMwPrescription(medicoIntestatario, notaProfessionista, notaProfessionistaPersonalizzata, xdMwPrescription);
                }
                // The whole document, changes included, is returned as text. Any failure above is
                // thrown again to DoWork, which handles it as a row error.
                xmlMwPrescriptionModificata = xdMwPrescription.InnerXml;
            }
            catch (Exception error)
            {
                throw error;
            }
            return xmlMwPrescriptionModificata;
        }

        /// <summary>
        /// Writes the regional code, fiscal code, surname, first name and ASL codes of one
        /// professional under root/Intestazione/&lt;tag&gt;. A null professional writes nothing and
        /// returns true, and an exception from SetValue returns false. The callers ignore the
        /// result.
        /// </summary>
        private bool AddProfessionistaToXdMwPrescription(User professionista, string tagProfessionista, string notaProfessionista, XmlDocument xdMwPrescription)
        {
            try
            {
                if (professionista != null)
                {
                    string root = xdMwPrescription.DocumentElement.Name;
                    MilleUtils.SetValue(xdMwPrescription, root + "/Intestazione/" + tagProfessionista + "/@nota", notaProfessionista);
                    MilleUtils.SetValue(xdMwPrescription, root + "/Intestazione/" + tagProfessionista + "/MMG/codice_regionale_mmg", professionista.CodiceRegionale);
                    MilleUtils.SetValue(xdMwPrescription, root + "/Intestazione/" + tagProfessionista + "/MMG/PERSONA/codice_fiscale", professionista.CodiceFiscale);
                    MilleUtils.SetValue(xdMwPrescription, root + "/Intestazione/" + tagProfessionista + "/MMG/PERSONA/cognome", professionista.Cognome);
                    MilleUtils.SetValue(xdMwPrescription, root + "/Intestazione/" + tagProfessionista + "/MMG/PERSONA/nome_persona", professionista.Nome);
                    MilleUtils.SetValue(xdMwPrescription, root + "/Intestazione/" + tagProfessionista + "/MMG/ASL_DI_CONVENZIONE/ASL/codice_asl", professionista.CodiceAsl);
                    MilleUtils.SetValue(xdMwPrescription, root + "/Intestazione/" + tagProfessionista + "/MMG/ASL_DI_CONVENZIONE/ASL/codice_regione", professionista.CodiceRegione);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private void EliminaPrescrizioneSIST(QueueEntry row, QueueConsumerDao myDb, out string codFisMed)
        {
            // An empty or whitespace Data returns without contacting the service. DoWork then
            // records "OK" and marks the row "S".
            codFisMed = string.Empty;
            string idPrescriz = string.Empty;
            if (string.IsNullOrWhiteSpace(row.Data))
                return;
            XDocument xDoc = XDocument.Parse(row.Data);
            // The IUP is read from a SETANNULLAPRESCRIZIONE root element. If the root or the IUP
            // child is missing, a NullReferenceException is thrown, which DoWork turns into an "E"
            // row.
            idPrescriz = xDoc.Element("SETANNULLAPRESCRIZIONE").Element("IUP").Value;
            Dictionary<string, QueueParameter> BusinessData = row.DataSend.DecodeParameters();
            QueueParameter codice_fisc_medico = null;
            QueueParameter codice_reg_medico = null;
            QueueParameter codice_asl_medico = null;
            // TryGetValue leaves the variable null when a key is absent, so a missing
            // codice_fisc_medico throws NullReferenceException on the next .Value.
            BusinessData.TryGetValue("codice_fisc_medico", out codice_fisc_medico);
            BusinessData.TryGetValue("codice_reg_medico", out codice_reg_medico);
            BusinessData.TryGetValue("codice_asl_medico", out codice_asl_medico);
            codFisMed = codice_fisc_medico.Value;
            // The connection is opened with the doctor data stored on the row, not with the
            // current user, and only when no session exists yet.
            if (SistConnected == false)
            {
                SistConnected = SIST.InizializzaPridaLix(codice_fisc_medico.Value, codice_reg_medico.Value, codice_asl_medico.Value, true);
            }
            // A false result throws, so the caller does not mark the row sent.
            if (SIST.Servizi.New_SetAnnullaPrescrizione(idPrescriz))
            {
                OnNotify(new NotifyArgs(NotifyType.Information, "Queue Consumer", "Prescrizione " + idPrescriz.ToString() + " ANNULLATA!"));
            }
            else
            {
                throw new Exception("Annullamento prescrizione " + idPrescriz + " non riuscito.");
            }
        }

        /// <summary>
        /// Signs the row XML, encoded as UTF-8, and registers it. Returns
        /// the document OID stored in the row response.
        /// </summary>
        private string InviaCertificatoINAIL(QueueEntry row, QueueConsumerDao myDb, out string codFisMed)
        {
            // Reads the same three doctor keys as the cancellation path, with the same
            // NullReferenceException when codice_fisc_medico is absent.
            Dictionary<string, QueueParameter> BusinessData = row.DataSend.DecodeParameters();
            codFisMed = string.Empty;
            QueueParameter codice_fisc_medico = null;
            QueueParameter codice_reg_medico = null;
            QueueParameter codice_asl_medico = null;
            BusinessData.TryGetValue("codice_fisc_medico", out codice_fisc_medico);
            BusinessData.TryGetValue("codice_reg_medico", out codice_reg_medico);
            BusinessData.TryGetValue("codice_asl_medico", out codice_asl_medico);
            codFisMed = codice_fisc_medico.Value;
            if (SistConnected == false)
            {
                SistConnected = SIST.InizializzaPridaLix(codice_fisc_medico.Value, codice_reg_medico.Value, codice_asl_medico.Value, true);
            }
            codFisMed = codice_fisc_medico.Value;
            // The certificate XML in Data is serialized with XDocument.ToString, which leaves out
            // the XML declaration, then encoded as UTF-8 and signed before it is registered.
            XDocument xDocMalattia = XDocument.Parse(row.Data);
            byte[] firmatoDigit = PridaLix.Main.firmaCDA2(System.Text.Encoding.UTF8.GetBytes(xDocMalattia.ToString()));            
            return SIST.Servizi.RegistraCertificato(firmatoDigit);
        }

        private string InviaCertificatoINPS(QueueEntry row, QueueConsumerDao myDb, out string codFisMed)
        {
            codFisMed = string.Empty;

            //{codice_fisc_medico}|{codice_reg_medico}|{codice_asl_medico}
            List<string> param = row.DataSend.Split('|').ToList();
            // DataSend is "fiscal code|regional code|ASL code". param[0] is always read, and
            // param[1] and param[2] only when a connection has to be opened, so a shorter string
            // fails only in that case.
            codFisMed = param[0];
            if (SistConnected == false)
            {
                SistConnected = SIST.InizializzaPridaLix(codFisMed, param[1], param[2], true);
            }
            XDocument xDocMalattia = XDocument.Parse(row.Data);

            //verifico se ho il cdf del teso o meno
            if (xDocMalattia.Root.Element("Lavoratore").Element("CodiceFiscale").Value == "XXXYYY80A01H501Z")
            {
                xDocMalattia.Root.Element("Lavoratore").Element("CodiceFiscale").Value = "ZZZWWW50A01F205Y";
            }

            CreaCdaCertificatoMalattia(row, codFisMed, param, xDocMalattia, false, null);

            // CertificateName holds the patient's IdMw, which is used to load the patient and the
            // titular doctor for the consent lookups.
            IPaziente patient = new MilleBridge.Adapter.PazienteAdapter(_connectionParams).GetPatientFromId(IdMwPatient.GetIdMw(row.CertificateName).IdStr);
            // Starts from false, so a patient with no TELBELIA_fse_2 row for this doctor counts as
            // not obscured.
            bool oscuratoFse = GetOscuramentoFSE(false, patient.IdMw.IdStr, patient.IDTitolare.IdStr);
            Dictionary<string, string> consensi_db = new Dictionary<string, string>();

            GetConsensiDB(patient.IdMw.IdStr, consensi_db);
            // If the patient has no consent rows, the default pair gives "". If there are rows but
            // none is TELBELIA_fse_C1, FirstOrDefault gives a pair with a null value. Both leave
            // cderp and cdrcr false.
            string oscuramentoTotale = consensi_db.DefaultIfEmpty(new KeyValuePair<string, string>("TELBELIA_fse_C1", "")).FirstOrDefault(c => c.Key == "TELBELIA_fse_C1").Value;
            // Only "1" sets cderp and only "0" sets cdrcr. Any other value leaves both false.
            bool cderp = (oscuramentoTotale == "1") ? true : false; // consenso dato per raccolta prescrizioni
            bool cdrcr = (oscuramentoTotale == "0") ? true : false; // consenso dato per raccolta e consultazione referti

            return "";
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside the quoted SQL literal; for
        /// example, O'Neil becomes O''Neil. A null stays null and becomes nothing when
        /// concatenated.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Fills the dictionary with tipo → attivata for the TELBELIA_fse_C* rows of the patient. A
        /// duplicate tipo makes Add throw ArgumentException.
        /// </summary>
        private void GetConsensiDB(string idMwPatient, Dictionary<string, string> consensi_db)
        {
            using (MilleDbStorage storage = new MilleDbStorage(_connectionParams))
            {
                DbProviderFactory provider = storage.ProviderFactory;
                using (DbConnection Cnn = CreateConnection(provider, _connectionParams))
                {
                    using (DbCommand Cmd = Cnn.CreateCommand())
                    {
                        // The LIKE pattern ends in %, so it picks up every tipo that starts with
                        // TELBELIA_fse_C for this patient code.
                        Cmd.CommandText = "SELECT tipo, attivata FROM autorizzazioni where tipo like 'TELBELIA_fse_C%' and codice = '" + EscapeSqlLiteral(idMwPatient) + "'";
                        using (DbDataReader rdr = Cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                consensi_db.Add(rdr[0].ToString(), rdr[1].ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an open connection built from the given factory and parameters. The caller owns
        /// it and must dispose it, as the using blocks above do.
        /// </summary>
        protected internal DbConnection CreateConnection(DbProviderFactory _providerFactory, DBConnectionParams _connectionParams)
        {
            DbConnection cnn = _providerFactory.CreateConnection();
            cnn.ConnectionString = _connectionParams.ConnectionString();
            cnn.Open();
            return cnn;
        }

        /// <summary>
        /// Returns the attivata value of the TELBELIA_fse_2 row for this patient and doctor, with
        /// "1" meaning true. The oscurato argument is the result when there are no rows. With
        /// several rows the last one read wins; for example, rows "0" and "1" give true.
        /// </summary>
        private bool GetOscuramentoFSE(bool oscurato, string idPaziente, string idMedico)
        {
            using (MilleDbStorage storage = new MilleDbStorage(_connectionParams))
            {
                DbProviderFactory provider = storage.ProviderFactory;
                using (DbConnection Cnn = CreateConnection(provider, _connectionParams))
                {
                    using (DbCommand Cmd = Cnn.CreateCommand())
                    {
                        Cmd.CommandText = "SELECT attivata FROM autorizzazioni where tipo like 'TELBELIA_fse_2' and " +
                                   " codice ='" + EscapeSqlLiteral(idPaziente) + "' and userid = '" + EscapeSqlLiteral(idMedico) + "'";
                        using (DbDataReader rdr = Cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                oscurato = (rdr[0].ToString() == "1") ? true : false;
                            }
                            return oscurato;
                        }
                    }
                }
            }
        }

        private byte[] CreaCdaCertificatoMalattia(QueueEntry row, string codFisMed, List<string> param, XDocument xmlSogei, bool rettifica, List<PridaLix.IDocumentService.metadata> metadata)
        {
            // The Sogei XML is turned into a CDA through the XSLT resource, and the placeholders
            // in the result are then replaced by text substitution.
            string xsltPath = DAO.Millewin.ManagerProxy.getInstance().XsltManager.getResource("TELBELIA_SOGEI_to_CDA2_INPS.xsl");
            string cda = MilleUtils.TransformXml(xmlSogei.ToString(), xsltPath, DAO.Millewin.ManagerProxy.getInstance().XmlResolver);
            cda = cda.Replace("#codiceregionale#", param[1]);
            //sigillo
            cda = cda.Replace("#timestamp#", DateTime.Now.ToString("yyyyMMddHHmmss"));
            // Takes 5 characters of a new GUID, starting at its second character, as a random
            // seed.
            cda = cda.Replace("#randomseed#", Guid.NewGuid().ToString().Substring(1, 5));
            cda = cda.Replace("#PROTOCOLLO#", row.Protocol);
            cda = cda.Replace("#CODICEFISCALEMEDICO#", codFisMed);
            //ts: vedi specifiche Sogei 1.4 pag 66, nelle note in fondo alla tabella per le casistiche
            cda = cda.Replace("#YYYYMMddhhmmss+/-ZZzz#", DateTime.Now.ToString("yyyyMMddHHmmsszz00"));
            XDocument xmlCda = null;
            byte[] cdaSenzaFirma;

            if (rettifica)
            {
                //mettiamo gli id corretti
                #region id corretti per rettifica

                int versionNumber = Convert.ToInt16(metadata.Where(item => item.id == "versionNumber").FirstOrDefault().values[0].description);
                string idDocumento = metadata.Where(item => item.id == "idDocumento").FirstOrDefault().values[0].description;
                // The idRegionale code loses the "." + idDocumento suffix. For example, code "R.D"
                // with idDocumento "D" gives root "R".
                string idRegionale = metadata.Where(item => item.id == "idRegionale").FirstOrDefault().values[0].code.Replace("." + idDocumento, "");
                string protocollo = idRegionale;
                if (protocollo.Contains("-"))
                    protocollo = protocollo.Split('-')[0];

                XmlDocument xmlDocCDA = new XmlDocument();
                xmlDocCDA.LoadXml(cda);
                XmlNamespaceManager xmlNsMgr = new XmlNamespaceManager(xmlDocCDA.NameTable);
                xmlNsMgr.AddNamespace("s", "urn:hl7-org:v3");


                // The parent reference keeps the old version, and the new document takes the next
                // one. For example, versionNumber 2 gives parent version 2, new version 3 and id
                // extension "D-3", with setId extension "D".
                xmlDocCDA = MilleUtils.SetValue(xmlDocCDA, xmlNsMgr, "/s:ClinicalDocument/s:relatedDocument/s:parentDocument/s:versionNumber/@value", versionNumber.ToString());
                xmlDocCDA = MilleUtils.SetValue(xmlDocCDA, xmlNsMgr, "/s:ClinicalDocument/s:relatedDocument/s:parentDocument/s:id/@extension", idDocumento);
                xmlDocCDA = MilleUtils.SetValue(xmlDocCDA, xmlNsMgr, "/s:ClinicalDocument/s:relatedDocument/s:parentDocument/s:id/@root", idRegionale);
                xmlDocCDA = MilleUtils.SetValue(xmlDocCDA, xmlNsMgr, "/s:ClinicalDocument/s:versionNumber/@value", (versionNumber + 1).ToString());
                xmlDocCDA = MilleUtils.SetValue(xmlDocCDA, xmlNsMgr, "/s:ClinicalDocument/s:setId/@extension", idDocumento);
                xmlDocCDA = MilleUtils.SetValue(xmlDocCDA, xmlNsMgr, "/s:ClinicalDocument/s:id/@extension", idDocumento + "-" + (versionNumber + 1).ToString());
                cdaSenzaFirma = System.Text.Encoding.UTF8.GetBytes(xmlDocCDA.OuterXml);
                #endregion
            }
            else
            {
                // Without a correction, the CDA is reparsed and serialized by XDocument, which
                // leaves out the XML declaration, before UTF-8 encoding. The correction branch
                // uses OuterXml instead.
                xmlCda = XDocument.Parse(cda);
                cdaSenzaFirma = System.Text.Encoding.UTF8.GetBytes(xmlCda.ToString());
            }
            // Both branches end here, so the result is always the signed form of the UTF-8 CDA
            // bytes.
            return PridaLix.Main.firmaCDA2(cdaSenzaFirma);
        }

        /// <summary>
        /// Finds today's document whose idDocumento matches, and re-sends it with status
        /// Deprecated. Exceptions inside are passed on to the caller.
        /// </summary>
        private string InviaAnnullamentoINPS(QueueEntry row, QueueConsumerDao myDb, out string codFisMed)
        {
            codFisMed = string.Empty;
            //{codice_fisc_medico}|{codice_reg_medico}|{codice_asl_medico}
            List<string> param = row.DataSend.Split('|').ToList();
            codFisMed = param[0];
            try
            {
                XDocument xDocMalattia = XDocument.Parse(row.Data);
                // The root element must be IllnessCertificateData, and IdCertificato under Receipt
                // names the certificate to cancel. Lavoratore is read as a direct child of the
                // root.
                string idCertificatocEliminare = xDocMalattia.Element("IllnessCertificateData").Element("Receipt").Element("IdCertificato").Value;

                string cf_lavoratore = xDocMalattia.Root.Element("Lavoratore").Element("CodiceFiscale").Value;

                //verifico se ho il cdf del teso o meno
                if (cf_lavoratore == "XXXYYY80A01H501Z")
                {
                    xDocMalattia.Root.Element("Lavoratore").Element("CodiceFiscale").Value = "ZZZWWW50A01F205Y";
                    cf_lavoratore = "ZZZWWW50A01F205Y";
                }


                if (SistConnected == false)
                {
                    SistConnected = SIST.InizializzaPridaLix(codFisMed, param[1], param[2], true);
                }

                // Asks the service for today's documents of this worker with type code "28653-4".
                // A certificate from an earlier day is not found, and then nothing is sent.
                var documenti_query = SIST.Servizi.QueryDocument(cf_lavoratore, "28653-4", "false", "true", DateTime.Today);

                foreach (PridaLix.IDocumentService.documentInfo doc in documenti_query.documents)
                {
                    List<PridaLix.IDocumentService.metadata> documentInfo = new List<PridaLix.IDocumentService.metadata>(doc.metadata);
                    // A document without an idDocumento metadata item makes FirstOrDefault return
                    // null and throws here.
                    string tmp_id_cda = documentInfo.Where(item => item.id == "idDocumento").FirstOrDefault().values[0].description;
                    // Every document whose idDocumento matches is rebuilt, signed and sent again
                    // as Deprecated. When none match, nothing is sent, the method returns normally
                    // and DoWork marks the row "S".
                    if (tmp_id_cda == idCertificatocEliminare)
                    {
                        byte[] firmatoDigit = CreaCdaCertificatoMalattia(row, codFisMed, param, xDocMalattia, false, null);
                        SIST.Servizi.UpdateDocument(firmatoDigit, doc.documentURI, cf_lavoratore, "false", "true", "28653-4", "Deprecated");
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }

            return "";
        }

        private string InviaRettificaINPS(QueueEntry row, QueueConsumerDao myDb, out string codFisMed)
        {
            codFisMed = string.Empty;
            //{codice_fisc_medico}|{codice_reg_medico}|{codice_asl_medico}
            List<string> param = row.DataSend.Split('|').ToList();
            codFisMed = param[0];
            XDocument xDocMalattia = XDocument.Parse(row.Data);
            // IdVecchioCertificato names the certificate being corrected. It is found among
            // today's documents of the worker, the same way as in the cancellation path.
            string idCertificato = xDocMalattia.Element("IllnessCertificateData").Element("Receipt").Element("IdVecchioCertificato").Value;
            string cf_lavoratore = xDocMalattia.Root.Element("Lavoratore").Element("CodiceFiscale").Value;            
            

            //verifico se ho il cdf del teso o meno
            if (cf_lavoratore == "XXXYYY80A01H501Z")
            {
                xDocMalattia.Root.Element("Lavoratore").Element("CodiceFiscale").Value = "ZZZWWW50A01F205Y";
                cf_lavoratore = "ZZZWWW50A01F205Y";
            }


            if (SistConnected == false)
            {
                SistConnected = SIST.InizializzaPridaLix(codFisMed, param[1], param[2], true);
            }

            var documenti_query = SIST.Servizi.QueryDocument(cf_lavoratore, "28653-4", "false", "true",DateTime.Today);

            foreach (PridaLix.IDocumentService.documentInfo doc in documenti_query.documents)
            {
                List<PridaLix.IDocumentService.metadata> documentInfo = new List<PridaLix.IDocumentService.metadata>(doc.metadata);

                string tmp_id_cda = documentInfo.Where(item => item.id == "idDocumento").FirstOrDefault().values[0].description;

                if (tmp_id_cda == idCertificato)
                {
                    // The document URI is copied into the consent service's own URI type, because
                    // GetDocumentBlindStatus takes that type.
                    PridaLix.IGestoreConsensoService.documentURI doc_uri = new PridaLix.IGestoreConsensoService.documentURI()
                    {
                        documentID = doc.documentURI.documentID,
                        regionalNode = doc.documentURI.regionalNode
                    };
                    // The current blind status of the existing document is fetched, so the
                    // corrected version is sent with the same visibility.
                    PridaLix.IGestoreConsensoService.blindStatus new_status = SIST.Servizi.GetDocumentBlindStatus(cf_lavoratore, doc_uri);

                    // Passing true and the document's metadata makes the CDA point to the old
                    // version as its parent and take the next version number.
                    byte[] firmatoDigit = CreaCdaCertificatoMalattia(row, codFisMed, param, xDocMalattia, true, documentInfo);

                    SIST.Servizi.UpdateDocument(firmatoDigit, doc.documentURI, cf_lavoratore, new_status.documentBlinded, "true", "28653-4", "Approved");
                }
            }

            return "";
        }

        private bool InviaPrescrizioneSIST_Demat(byte[] cdaFirmato, bool oscurataNelFse, bool soggettoMaggiorTutela, string subType)
        {
            bool ret = false;
            if (SistConnected == false)
            {
                SistConnected = SIST.InizializzaPridaLix(Globals.Millewin.User.CodiceFiscale, Globals.Millewin.User.CodiceRegionale, Globals.Millewin.User.CodiceAsl,true);
            }
            try
            {
                string esito = string.Empty;
                // Subtype "B" goes to SetRegistraPrescrizioneNSSN and every other Subtype goes to
                // New_SetRegistraPrescrizione. Both take the signed CDA as base64.
                if (subType == "B")
                {
                    esito = SIST.Servizi.SetRegistraPrescrizioneNSSN(cdaFirmato.ToBase64(), oscurataNelFse, soggettoMaggiorTutela);
                }
                else
                {
                    esito = SIST.Servizi.New_SetRegistraPrescrizione(cdaFirmato.ToBase64(), oscurataNelFse, soggettoMaggiorTutela);
                }
                // Only the exact outcome "OK" returns true. Any other text returns false, and
                // DoWork then throws "not accepted".
                ret = (esito == "OK") ? true : false;
            }

            catch (Exception error)
            {
                throw error;
            }

            return ret;
        }

        /// <summary>
        /// Deletes the cached card files for this fiscal code, relative to the working directory. A
        /// missing file does not throw. A missing NORVATEC\SIST folder does.
        /// </summary>
        private void ResetCertificati(string codFis)
        {
            File.Delete("NORVATEC\\SIST\\" + codFis + "_firma.tmp");
            File.Delete("NORVATEC\\SIST\\" + codFis + "_aut.tmp");
        }
        #endregion

        #region Proprietà...

        public override ACNUser User { get; set; }

        /// <summary>
        /// The queue database that DoWork and CleanupData open through QueueConsumerDao.
        /// </summary>
        public override DBConnectionParams Connection { get; set; }

        #endregion

        /// <summary>
        /// Funzione di inizializzazione dell'oggetto
        /// </summary>
        protected override void Init()
        {
            try
            {
                AssemblyInfoHelper info = new AssemblyInfoHelper(typeof(Plugin));
                // Title, description, company and version come from the assembly attributes of
                // this plugin.
                _name = info.Title;
                _description = info.Description;
                _author = info.Company;
                _version = info.AssemblyVersion;

                _mainInterface = new ctrlMain();
                // The post-setup step runs before the timer interval is set, so its database
                // updates come before the first queue check that follows this setup.
                ProcessPostSetupCommand();
                // Called twice in a row; the interval left in place is _short_interval.
                SetTimerInterval(1);
                SetTimerInterval(_short_interval);
                _LoginTime = DateTime.Now;
            }
            catch (Exception error)
            {
                Logger.Error(error.StackTrace);
            }
        }

        private void ProcessPostSetupCommand()
        {
            try
            {
                // The marker file in the working directory is written before the updates run. If
                // an update then throws, the error is only logged, and the step is not repeated on
                // later starts because the marker already exists.
                if (new FileInfo("SIST_PostSetup_cmd.tmp").Exists==false)
                {
                    File.WriteAllText("SIST_PostSetup_cmd.tmp", "SIST_TMP");
                    //provvediamo a cambiare lo stato di tutte le prescrizioni
                    using (DbConnection cnnNorvatec = CreateConnection("dati\\norvatec.db3"))
                    {
                        // Resets status to 2 for every norvatec.db3 entry whose data contains a
                        // clinicaldocument.
                        string sql = "update app_queue set status = 2 where  data_ext like '%clinicaldocument%'";
                        using (DbCommand Update = cnnNorvatec.CreateCommand())
                        {
                            Update.CommandText = sql;
                            Update.ExecuteNonQuery();
                        }
                    }
                    //provvediamo ad annullare tutti i certificati INPS in coda per evitare un intasamento del demone
                    using (DbConnection cnnNorvatec = CreateConnection("queue.db3"))
                    {
                        // Every SIST_INPS row in queue.db3 gets q_status 'X', the same status
                        // CleanupData passes to its first Delete.
                        string sql2 = "update app_queue set q_status ='X' where q_project_name = 'SIST_INPS'";
                        using (DbCommand Update = cnnNorvatec.CreateCommand())
                        {
                            Update.CommandText = sql2;
                            Update.ExecuteNonQuery();
                        }
                    }
                }
            }catch(Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// creo la connessione al db
        /// </summary>
        /// <param name="dbName"></param>
        /// <returns></returns>
        private DbConnection CreateConnection(string dbName)
        {
            // Uses the ADO.NET provider registered as System.Data.SQLite.
            // DbProviderFactories.GetFactory throws when that invariant name is not registered.
            var provider = DbProviderFactories.GetFactory("System.Data.SQLite");

            // dbName is a path relative to the working directory, for example "queue.db3". The
            // connection is returned open and the caller disposes it.
            string connectionString = "Data Source=" + dbName + ";Version=3;";
            var cnn = provider.CreateConnection();

            cnn.ConnectionString = connectionString;
            cnn.Open();
            return cnn;
        }

        /// <summary>
        /// creo i parametri da passare al db
        /// </summary>
        /// <param name="Command"></param>
        /// <param name="Name"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        private DbParameter CreateParameter(DbCommand Command, string Name, DbType Type)
        {
            // Sets only the type and the name. The caller still has to assign Value and add the
            // parameter to the command.
            DbParameter Parameter = Command.CreateParameter();
            Parameter.DbType = Type;
            Parameter.ParameterName = Name;

            return Parameter;
        }

        /// <summary>
        /// Check license. Check if the plugin can be closed or not. 
        /// Returns if must abort the initialize
        /// </summary>
        /// <returns></returns>
        protected override bool CheckLicense()
        {
            return true;
        }

        /// <summary>
        /// Serve alla funzione init
        /// </summary>
        /// <returns></returns>
        protected override bool InitializeEnviroment()
        {
            // Invio il messaggio al demone per dire di chiudere il plugin quando si chiude millewin
            OnSendMessage(new SendMessageArgs("ADD_PLUGIN_TO_LIST_FOR_CLOSE|" + _name));
            // The close-list message goes out before true is returned, so the daemon knows about
            // this plugin whenever the environment is initialised.
            return true;
        }

        protected override void UnInitializeEnviroment()
        {
        }

        /// <summary>
        /// Pulizia dei dati
        /// </summary>
        protected override void CleanupData()
        {
            // Two delete passes on the queue: the first for rows in status "X", the second for
            // rows with an empty status, each with its own numeric argument. A failure in either
            // is logged with its stack trace only, and the DAO is still disposed.
            using (QueueConsumerDao myDb = new QueueConsumerDao(Connection))
            {
                try
                {
                    // Elimino i dati vecchi con stato cancellato
                    myDb.Delete("X", true, true, true, 3);

                    // Elimino i dati vecchi con stato se vuoto
                    myDb.Delete("", true, true, false, 7);
                }
                catch (Exception error)
                {
                    Logger.Error(error.StackTrace);
                }
            }
        }
    }
}
