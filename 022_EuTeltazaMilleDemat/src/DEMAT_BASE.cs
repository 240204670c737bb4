/*
 * Runs one prescription through a region's dematerialised send or cancellation and reports the
 * outcome in a ResponseMetadata. Init stores the project id and session parameters. Main then
 * loads the prescription's metadata, actors and host XML into protected fields, optionally logs
 * in, and branches to DoDematPrescription or DoDematCancellation, which call the abstract steps a
 * derived project supplies. Outcomes are recorded through Suspend, OnConnectionError, Abort or the
 * success branches, all writing to the shared responseMetadata. Because the per-prescription state
 * lives in instance fields, calls to Main on one instance must not overlap; two static helpers
 * build payloads outside that flow.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.Utility;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// Base of the dematerialisation projects in the form the demat client drives
    /// (Eu.Teltaza.MilleCommons.Contract.IDemat): Init with the session parameters, then Main with
    /// one prescription, answered by a PrescriptionResponse whose ResponseMetadata the client writes
    /// back to the queue row and to the host. The steps a region supplies are the same abstract
    /// methods as in Elvetia.NORVATEC.Gate.DEMAT_BASE (the older form, driven by a queue row).
    /// </summary>
    public abstract partial class DEMAT_BASE : IDemat, IDisposable
    {
        /// <summary>
        /// A project's SendDematPrescription throws this to take the timeout path in
        /// DoDematPrescription; it derives from Exception, not DematException, so the
        /// DematException handler there never catches it, and thrown from any other step it reaches
        /// Main's general handler and aborts.
        /// </summary>
        [Serializable]
        public class DematTimeoutException : Exception
        {
            public DematTimeoutException() { }
            public DematTimeoutException(string message) : base(message) { }
            public DematTimeoutException(string message, Exception inner) : base(message, inner) { }
        }

        /// <summary>Address a project calls when its regional parameters name none.</summary>
        public static string Prod_Call_URL = string.Empty;

        /// <summary>Set by a project: connection errors are answered with projectChooseTypesOnConnectionError.</summary>
        public bool asyncNorvatecQueueManagment;
        /// <summary>
        /// Read only by OnConnectionError, and only when asyncNorvatecQueueManagment is true; a
        /// project that sets the flag without changing this value gets AsyncError as the suspension
        /// choice.
        /// </summary>
        protected AsyncQueueManagementChoiceType projectChooseTypesOnConnectionError = AsyncQueueManagementChoiceType.AsyncError;
        protected bool useNewPrintTemplate;

        /// <summary>
        /// Replaced by Init and handed back as SessionParameters in every response as the same
        /// object, so anything a project stores in it reaches the client.
        /// </summary>
        protected Dictionary<string, object> sessionParameters = new Dictionary<string, object>();
        /// <summary>
        /// Set afresh by Main for each prescription; the steps read and write these fields rather
        /// than receiving them as arguments, so they are only meaningful during a Main call.
        /// </summary>
        protected ResponseMetadata responseMetadata;
        protected PrescriptionMetadata readOnlyMetadata;
        protected PrescriptionData prescriptionData;
        protected Patient paziente;
        protected Practitioner utenteCorrente;
        protected Practitioner titolareAssistito;
        protected Practitioner firmatarioRicetta;
        protected Practitioner intestatarioRicetta;
        protected Credentials credenzialiPerDemat;
        protected X509Certificate2 certificatoAutenticazionePerDemat;
        protected string Auth2F;

        /// <summary>
        /// Both are reset to empty at the start of Main; xmlMwPrescription is filled after a
        /// successful login, xmlExternalPrescription only once the project's transformation
        /// succeeds.
        /// </summary>
        protected string xmlMwPrescription;
        protected string xmlExternalPrescription;

        public string projectId { get; protected set; }

        public LogExFunction DelegateLogFunction { get; set; }
        public LogFileFunction DelegateLogFileFunction { get; set; }

        /// <summary>Log helper over the host's delegates (null until the host hands them in).</summary>
        protected DelegateLogHelper DelegateLogHelper =>
            DelegateLogFunction == null && DelegateLogFileFunction == null ? null : new DelegateLogHelper(DelegateLogFunction, DelegateLogFileFunction);

        #region steps of the project
        /// <summary>
        /// In the steps this class calls, notifyMessage ends up in the suspension message or note
        /// the client shows, while internalMessage goes to the log or to Info.
        /// </summary>
        protected abstract bool IsIupRequiredForDemat();
        protected abstract bool IsIupRequiredForRed();
        protected abstract bool IsCancellationRequiredOnPrescriptionTimeout();
        protected abstract bool IsRejectedDematPrescriptionToBePrintButNotToBeSend();
        protected abstract bool IsLoginRequested();
        /// <summary>
        /// Checked first in DoDematPrescription: false suspends the prescription with
        /// ExternalPrescription before any NRE lookup or transformation.
        /// </summary>
        protected abstract bool IsThisDematPrescriptionAllowed(string xmlMwPrescriptionPre);
        /// <summary>The NRE for the send; by default the one the client assigned to the prescription.</summary>
        protected virtual string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            // Clearing both messages lets the caller fall back to its own default texts when no
            // NRE comes back.
            notifyMessage = internalMessage = string.Empty;
            return readOnlyMetadata.NreForDemat;
        }
        /// <summary>
        /// A null or empty result suspends the prescription; the returned XML is also kept as
        /// SentRequestMessage.
        /// </summary>
        protected abstract string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage);
        protected abstract string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage);
        /// <summary>
        /// DematTimeoutException and DematException take their own paths in DoDematPrescription;
        /// any other exception reaches Main's handler, which aborts.
        /// </summary>
        protected abstract ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage);
        /// <summary>
        /// Main passes not_genesis; CancelAfterTimeout passes PrescritionTimeout.
        /// </summary>
        protected abstract ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage);
        protected abstract ServerResponseStatusType ProcessPrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage);
        protected abstract ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage);
        #endregion

        public virtual void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            this.projectId = projectId;
            // A null dictionary becomes an empty one so later lookups and the response's
            // SessionParameters never see null.
            this.sessionParameters = sessionParameters ?? new Dictionary<string, object>();
            // The current user the gate client (137) hands over in the session; Main takes it again from the actors.
            utenteCorrente = this.sessionParameters.TryGetValue("utenteCorrente", out object user) ? user as Practitioner : null;
        }

        public virtual void Close()
        {
        }

        public void Dispose()
        {
            // Close is an empty virtual hook, so disposing does nothing unless a project overrides
            // it.
            Close();
        }

        /// <summary>The stylesheet named after the project (MW_PUBL_IMPEGNATIVA_to_DEMAT_&lt;project&gt;).</summary>
        public virtual Type GetXslForExternalPrescription()
        {
            // With projectId "X" the name is "MW_PUBL_IMPEGNATIVA_to_DEMAT_X"; before Init the
            // null id concatenates as empty.
            return MilleUtils.GetXsl("MW_PUBL_IMPEGNATIVA_to_DEMAT_" + projectId);
        }

        public virtual Type GetXslForMemo(string prescriptionType)
        {
            // With projectId "X" the stylesheet name is "DEMAT_X_to_PROMEMORIA".
            return MilleUtils.GetXsl("DEMAT_" + projectId + "_to_PROMEMORIA");
        }

        /// <summary>
        /// Sends (Servizio SATPE) or cancels one prescription. Whatever happens, the answer carries
        /// what the client needs: the status for the row, the numbers the server returned, and,
        /// when the prescription could not go out dematerialised, the suspension reason.
        /// </summary>
        public PrescriptionResponse Main(PrescriptionDemat prescription)
        {
            // A missing metadata object becomes an empty one so the reads below and in the steps
            // do not throw.
            readOnlyMetadata = prescription.PrescriptionMetadata ?? new PrescriptionMetadata();
            prescriptionData = prescription.PrescriptionData;
            var actors = prescription.Actors ?? new Actors();
            paziente = actors.Paziente;
            utenteCorrente = actors.UtenteCorrente;
            titolareAssistito = actors.TitolareAssistito;
            firmatarioRicetta = actors.FirmatarioRicetta;
            intestatarioRicetta = actors.IntestatarioRicetta;
            credenzialiPerDemat = actors.CredenzialiPerDemat;
            certificatoAutenticazionePerDemat = actors.CertificatoAutenticazionePerDemat;
            Auth2F = actors.Auth2F;
            xmlMwPrescription = string.Empty;
            xmlExternalPrescription = string.Empty;
            // The regional parameters are copied into a new dictionary, so a project writing to
            // the response's copy leaves the prescription's own dictionary unchanged; Status
            // starts as the incoming status and changes only when a branch writes it.
            responseMetadata = new ResponseMetadata
            {
                DataSetVersion = readOnlyMetadata.DataSetVersion,
                Status = readOnlyMetadata.Status,
                RegionalParameters = new Dictionary<string, string>(readOnlyMetadata.RegionalParameters ?? new Dictionary<string, string>()),
            };
            // The response holds the same responseMetadata object, so every later write to that
            // field shows in what is returned.
            var response = new PrescriptionResponse { ResponseMetadata = responseMetadata, SessionParameters = sessionParameters };

            try
            {
                if (IsLoginRequested())
                {
                    string notifyMessage, internalMessage;
                    if (!Login(out notifyMessage, out internalMessage))
                    {
                        // Returning here skips the prescription XML, the send, and the TimeLast
                        // stamp below.
                        Abort("problemi nella gestione login", internalMessage);
                        return response;
                    }
                }

                // Built after login so that a failed login never decodes or builds the host XML;
                // an invalid base64 payload throws here and ends in the abort below.
                xmlMwPrescription = GetXmlMwPrescription();
                if (readOnlyMetadata.IsCancellation)
                    DoDematCancellation(GenesisType.not_genesis);
                else
                    DoDematPrescription();
            }
            catch (Exception e)
            {
                // Any exception not handled in the send path ends here, including failures in the
                // project's steps or transformations, and turns the outcome into an abort.
                LogError("problemi nella gestione prescrizione", e);
                Abort("problemi nella gestione prescrizione", e.Message);
            }
            // Reached on the normal path and after a caught exception, but not after the
            // failed-login return.
            responseMetadata.TimeLast = DateTime.Now;
            return response;
        }

        /// <summary>Default login: the credentials the host handed over must be there.</summary>
        protected virtual bool Login(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            // A null credentials object and an empty Username both fail; the password is not
            // checked.
            if (credenzialiPerDemat == null || string.IsNullOrEmpty(credenzialiPerDemat.Username))
            {
                notifyMessage = "credenziali per la ricetta dematerializzata mancanti";
                internalMessage = "login: credenziali assenti";
                return false;
            }
            return true;
        }

        protected void DoDematPrescription()
        {
            string notifyMessage, internalMessage, xmlInternalResponse;

            if (!IsThisDematPrescriptionAllowed(xmlMwPrescription))
            {
                Suspend(GenesisType.ExternalPrescription, "il tipo di prescrizione corrente non è attualmente inviabile come dematerializzata.");
                return;
            }

            // When the NRE is required, an empty one suspends; when not required, AssignedIup
            // stays unset.
            if (IsIupRequiredForDemat())
            {
                var iup = GetIupForDematPrescription(out notifyMessage, out internalMessage);
                if (string.IsNullOrEmpty(iup))
                {
                    LogWarn(string.IsNullOrEmpty(internalMessage) ? "iup per demat non recuperato" : internalMessage);
                    Suspend(GenesisType.ExternalPrescription, "la prescrizione corrente non è inviabile come dematerializzata" + (string.IsNullOrEmpty(notifyMessage) ? "." : ": " + notifyMessage));
                    return;
                }
                responseMetadata.AssignedIup = iup;
            }

            xmlExternalPrescription = GetXmlExternalPrescription(xmlMwPrescription, out notifyMessage, out internalMessage);
            if (string.IsNullOrEmpty(xmlExternalPrescription))
            {
                LogWarn(string.IsNullOrEmpty(internalMessage) ? "Fallita trasformazione da xml_mw a xml_dematerializzata" : internalMessage);
                Suspend(GenesisType.ExternalPrescription, "la prescrizione corrente non è attualmente inviabile come dematerializzata" + (string.IsNullOrEmpty(notifyMessage) ? "." : ": " + notifyMessage));
                return;
            }
            // Stored before sending so that the request is in the response even when the send
            // times out or fails.
            responseMetadata.SentRequestMessage = xmlExternalPrescription;

            ServerResponseStatusType status;
            try
            {
                status = SendDematPrescription(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }
            catch (DematTimeoutException e)
            {
                LogError("timeout nell'invio della prescrizione", e);
                // The cancellation attempt runs before the suspension is recorded, and
                // CancelAfterTimeout swallows its own failures so the suspension below always
                // happens.
                if (IsCancellationRequiredOnPrescriptionTimeout())
                    CancelAfterTimeout();
                OnConnectionError(GenesisType.PrescritionTimeout, e.Message);
                return;
            }
            catch (DematException e)
            {
                LogError("problemi nell'invio della prescrizione", e);
                // NotifyMessage is preferred; when it is null the exception's Message is shown
                // instead.
                Suspend(GenesisType.server_reject, e.NotifyMessage ?? e.Message);
                return;
            }
            responseMetadata.ReceivedResponseMessage = xmlInternalResponse;

            if (IsSuccess(status))
            {
                responseMetadata.ServerResponseStatusType = ServerResponseStatusType.Ok;
                responseMetadata.Status = PrescriptionStatus.DEMATERIALIZED;
                // A project's send step may set ReturnedNre itself; otherwise the NRE the
                // prescription was sent with is reported.
                if (string.IsNullOrEmpty(responseMetadata.ReturnedNre))
                    responseMetadata.ReturnedNre = readOnlyMetadata.NreForDemat;
                responseMetadata.Note = string.IsNullOrEmpty(notifyMessage) ? "INVIATA CON SUCCESSO" : notifyMessage;
                return;
            }

            responseMetadata.ServerResponseStatusType = status;
            // Any non-success answer reports the NRE as unused, whether the cause is the
            // connection or a rejection.
            responseMetadata.NotUsedNreForDemat = readOnlyMetadata.NreForDemat;
            // Setting ServerResponseStatusType before this branch matters: the status is a
            // connection error, not a success, so Suspend leaves it as is instead of overwriting
            // it with Error.
            if (IsConnectionError(status))
            {
                OnConnectionError(GenesisType.connectivity_problem, notifyMessage);
            }
            else
            {
                DoRedPrescription(GenesisType.server_reject, notifyMessage, internalMessage);
                // A rejected prescription some regions print on paper but do not send again.
                if (IsRejectedDematPrescriptionToBePrintButNotToBeSend())
                    responseMetadata.Status = PrescriptionStatus.Printed;
            }
            // Applies to both the connection-error and the rejection branch.
            responseMetadata.Info = internalMessage;
        }

        protected void DoDematCancellation(GenesisType genesisType)
        {
            string notifyMessage, internalMessage, xmlInternalResponse;
            // Either identifier is enough: a cancellation with only an NRBE, or only an NRE, goes
            // ahead.
            if (string.IsNullOrEmpty(readOnlyMetadata.NreForCancellation) && string.IsNullOrEmpty(readOnlyMetadata.NrbeForCancellation))
            {
                Abort("fallita cancellazione impegnativa dematerializzata", "Fallito recupero dati per cancellazione dematerializzata (NRE non trovato)");
                return;
            }
            var xmlExternalCancellation = GetXmlExternalCancellation(xmlMwPrescription, out notifyMessage, out internalMessage);
            if (string.IsNullOrEmpty(xmlExternalCancellation))
            {
                Abort("fallita cancellazione impegnativa dematerializzata", string.IsNullOrEmpty(internalMessage) ? "Fallito recupero dati per cancellazione dematerializzata (xml mw)" : internalMessage);
                return;
            }
            responseMetadata.SentRequestMessage = xmlExternalCancellation;
            var status = SendDematCancellation(xmlExternalCancellation, genesisType, out xmlInternalResponse, out notifyMessage, out internalMessage);
            responseMetadata.ReceivedResponseMessage = xmlInternalResponse;
            // A server that reports the prescription as already Cancelled is treated like a
            // successful cancellation.
            if (IsSuccess(status) || status == ServerResponseStatusType.Cancelled)
            {
                responseMetadata.ServerResponseStatusType = ServerResponseStatusType.Cancelled;
                responseMetadata.Status = PrescriptionStatus.DELETED;
                responseMetadata.Note = "CANCELLATA CON SUCCESSO";
            }
            else
            {
                // The client asks the doctor whether to delete it from the record anyway.
                responseMetadata.ServerResponseStatusType = status;
                // Status is not changed on this path, so it keeps the value copied from the
                // incoming metadata.
                responseMetadata.SuspensionType = "DEMAT_CANCELLATION_FAILED";
                responseMetadata.SuspensionMessage = notifyMessage;
                responseMetadata.Info = internalMessage;
            }
        }

        /// <summary>
        /// The cancellation's answer and messages are discarded, and this method writes nothing to
        /// responseMetadata; an empty cancellation XML silently skips the send.
        /// </summary>
        private void CancelAfterTimeout()
        {
            try
            {
                string notifyMessage, internalMessage, xmlInternalResponse;
                var xmlExternalCancellation = GetXmlExternalCancellation(xmlMwPrescription, out notifyMessage, out internalMessage);
                if (!string.IsNullOrEmpty(xmlExternalCancellation))
                    SendDematCancellation(xmlExternalCancellation, GenesisType.PrescritionTimeout, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }
            catch (Exception e)
            {
                LogError("cancellazione dopo timeout fallita", e);
            }
        }

        /// <summary>The host's prescription XML, handed over base64 in the PublImpegnativa parameter.</summary>
        protected string GetXmlMwPrescription()
        {
            string publImpegnativa;
            // The PublImpegnativa parameter wins when present and non-empty; otherwise the XML is
            // built from prescriptionData for the patient, or is empty when there is no
            // prescription data.
            if (readOnlyMetadata.RegionalParameters == null || !readOnlyMetadata.RegionalParameters.TryGetValue("PublImpegnativa", out publImpegnativa) || string.IsNullOrEmpty(publImpegnativa))
                return prescriptionData?.GetPublImpegnativaXml(paziente) ?? string.Empty;
            // The base64 text is decoded to bytes and read as UTF-8; malformed base64 throws a
            // FormatException.
            return Encoding.UTF8.GetString(Convert.FromBase64String(publImpegnativa));
        }

        /// <summary>
        /// The NRBE cancellation request of an external document (its cfMedico and nrbe), the PIN
        /// encrypted with the certificate's key (used by the DOGE library, 182).
        /// </summary>
        public static AnnullaDematNonSsnServiceReference.AnnullaPrescrittoRicettaBiancaRichiesta GetMelsarixDematNonSsnCancellationRequest(string xmlExternalPrescription, string pincode, X509Certificate2 certificate)
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(xmlExternalPrescription);
            // Matching on local-name ignores namespaces and takes the first element of that name
            // in document order; a missing element gives null.
            Func<string, string> get = name => doc.SelectSingleNode("//*[local-name()='" + name + "']")?.InnerText;
            return new AnnullaDematNonSsnServiceReference.AnnullaPrescrittoRicettaBiancaRichiesta
            {
                pinCode = MilleUtils.EncryptBase64((System.Security.Cryptography.RSACryptoServiceProvider)certificate.PublicKey.Key, pincode ?? string.Empty),
                cfMedico = get("cfMedico"),
                nrbe = get("nrbe"),
            };
        }

        /// <summary>
        /// The project's own XML of a paper prescription that was first meant to go out
        /// dematerialised (QUAVETIA, VENETO): the host's prescription with the NRE it is printed
        /// under, through the project's compiled stylesheet. Empty when it cannot be built.
        /// </summary>
        public static string GetDematXmlForAsyncRedPrescription(string pdsc, string xmlMwPrescriptionPre, string nre, Dictionary<string, string> parametri,
            Practitioner utenteDemat, Practitioner titolareDemat, Practitioner firmatarioRicettaDemat, Practitioner intestatarioRicettaDemat,
            string pazienteIdentificationNumber, LogExFunction logFunction, LogFileFunction logFileFunction)
        {
            try
            {
                // VENETO's stylesheet carries the name of its gate, DOGE.
                var project = "VENETO".Equals(pdsc) ? "DOGE" : pdsc;
                // For pdsc "VENETO" the stylesheet is "MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE"; for
                // "QUAVETIA" it is "MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA".
                var xsl = MilleUtils.GetXsl("MW_PUBL_IMPEGNATIVA_to_DEMAT_" + project);
                if (xsl == null || string.IsNullOrEmpty(xmlMwPrescriptionPre))
                    return string.Empty;
                var doc = new System.Xml.XmlDocument();
                doc.LoadXml(xmlMwPrescriptionPre);
                // Only the first IMPEGNATIVA under the root's Elenco_impegnative is updated;
                // without one the document is transformed unchanged.
                var impegnativa = doc.SelectSingleNode("/*/Elenco_impegnative/IMPEGNATIVA");
                if (impegnativa != null)
                {
                    foreach (var name in new[] { "demat_iup", "nre" })
                    {
                        // An existing element is overwritten and a missing one is appended, so
                        // both demat_iup and nre carry the given NRE, or empty text when it is
                        // null.
                        var node = impegnativa.SelectSingleNode(name) ?? impegnativa.AppendChild(doc.CreateElement(name));
                        node.InnerText = nre ?? string.Empty;
                    }
                }
                var xml = MilleUtils.TransformXml(doc.OuterXml, xsl);
                // The transformed XML is written to the debug file before the null check below.
                logFileFunction?.Invoke(xml, "DEMAT_xml_red_ex_demat.xml", true);
                return xml ?? string.Empty;
            }
            catch (Exception ex)
            {
                // Every failure, such as malformed XML or a transformation error, is logged and
                // answered with an empty string instead of an exception.
                logFunction?.Invoke("problemi nel recupero dati per ricetta rossa ex demat: " + ex.Message, LogLevel.Error, nameof(GetDematXmlForAsyncRedPrescription), ex);
                return string.Empty;
            }
        }

        protected bool IsDematMillelight()
        {
            string value;
            // The comparison is exact and case-sensitive: "TRUE" matches, "true" or "True" do not;
            // missing metadata or parameters give false.
            return readOnlyMetadata?.RegionalParameters != null && readOnlyMetadata.RegionalParameters.TryGetValue("IsMillelight", out value) && "TRUE".Equals(value);
        }

        /// <summary>A prescription outside the national health service (Concesso_ssn false).</summary>
        protected bool find_nonSsn()
        {
            // The metadata's ConcessoSSN is used only when the prescription's own value is null;
            // an empty string there does not fall back.
            var concesso = prescriptionData?.Impegnativa?.Concesso_ssn ?? readOnlyMetadata?.ConcessoSSN;
            // Both comparisons trim first, so " False " and "no" both mean outside the service;
            // any other text, or null, gives false.
            return concesso != null && (concesso.Trim().ToLower() == "false" || concesso.Trim().ToUpper() == "NO");
        }

        private static bool IsSuccess(ServerResponseStatusType status)
        {
            // Confirmed, and done with warnings (Warning, OkWithError), as the regional gates answer.
            return status.ToString().Equals("ok", StringComparison.OrdinalIgnoreCase) || status == ServerResponseStatusType.SUCCESS || status == ServerResponseStatusType.DematSuccessful
                || status == ServerResponseStatusType.Confirmed || status == ServerResponseStatusType.Warning || status == ServerResponseStatusType.OkWithError;
        }

        private static bool IsConnectionError(ServerResponseStatusType status)
        {
            // Only these statuses count as connection errors; any other non-success status is
            // handled as a rejection.
            return status == ServerResponseStatusType.TIMEOUT || status == ServerResponseStatusType.Timeout || status == ServerResponseStatusType.NoServerResponse
                || status == ServerResponseStatusType.NoResponse || status == ServerResponseStatusType.serviceIsNotReachable || status == ServerResponseStatusType.TimeoutOrConnectivityKO;
        }

        private void OnConnectionError(GenesisType genesisType, string notifyMessage)
        {
            Suspend(genesisType, notifyMessage);
            if (asyncNorvatecQueueManagment)
                responseMetadata.SuspensionChoiceType = projectChooseTypesOnConnectionError;
        }

        private void Suspend(GenesisType genesisType, string notifyMessage)
        {
            // A success status left from an earlier write is replaced with Error, so a suspended
            // prescription never reports success; a failure status already set is kept.
            if (IsSuccess(responseMetadata.ServerResponseStatusType))
                responseMetadata.ServerResponseStatusType = ServerResponseStatusType.Error;
            responseMetadata.Status = PrescriptionStatus.Sospesa;
            // The suspension type is the enum member's name, for example "server_reject".
            responseMetadata.SuspensionType = genesisType.ToString();
            responseMetadata.SuspensionMessage = notifyMessage;
        }

        private void Abort(string notifyMessage, string internalMessage)
        {
            // DEMO replaces whatever status was set before, and Info is overwritten with the abort
            // text.
            responseMetadata.ServerResponseStatusType = ServerResponseStatusType.Error;
            // As the client's own abort: the prescription is printed but not sent.
            responseMetadata.Status = PrescriptionStatus.DEMO;
            responseMetadata.Info = "INVIO FALLITO: " + notifyMessage + ".\r\nL'impegnativa verrà stampata ma non inviata.";
            LogError(notifyMessage + ": " + internalMessage);
        }

        protected void SaveDebugOutput(string content, string relFileName)
        {
            // The final true argument is passed unchanged to the host's file delegate; nothing is
            // written when no delegate was handed in.
            DelegateLogFileFunction?.Invoke(content, relFileName, true);
        }

        /// <summary>
        /// CallerMemberName fills loggerName with the calling method's name, so entries are
        /// labelled by the step that logged them.
        /// </summary>
        protected void LogDebug(string message, Exception ex = null, [CallerMemberName] string loggerName = "") => DelegateLogHelper?.LogDebug(message, ex, loggerName);
        protected void LogInfo(string message, Exception ex = null, [CallerMemberName] string loggerName = "") => DelegateLogHelper?.LogInfo(message, ex, loggerName);
        protected void LogWarn(string message, Exception ex = null, [CallerMemberName] string loggerName = "") => DelegateLogHelper?.LogWarn(message, ex, loggerName);
        protected void LogError(string message, Exception ex = null, [CallerMemberName] string loggerName = "") => DelegateLogHelper?.LogError(message, ex, loggerName);
    }
}
