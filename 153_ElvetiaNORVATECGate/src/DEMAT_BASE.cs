/*
 * Abstract base for prescription dematerialization projects. A queue row enters through Main,
 * which reads the service code and the ids from the row's encoded DataExt parameters, resolves the
 * signing, owning and heading doctors, and routes the row to DoDematPrescription,
 * DoRedPrescription or one of the two cancellation paths. DoDematPrescription runs a fixed chain
 * of steps: fetch the prescription XML, check it is allowed, get a project IUP, patch the XML,
 * transform it to the external format, send it and act on the server status. A failing step falls
 * back to DoRedPrescription. Derived classes supply the project-specific steps through the
 * abstract and virtual hooks. This class owns the shared state: the current prescriptionRow, the
 * three doctor User fields and the intermediate XML strings. Steps that change the row's
 * parameters decode DataExt, edit the dictionary and re-encode it into the row, so later steps see
 * the change. Init must run before Main because it binds millewin and glb_params.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using Elvetia.Queue.Consumer;
using Elvetia.NORVATEC.Gate.AnnullaDematServiceReference;
using log4net;
using log4net.Config;
using TeldeMex.Client;
using DAO.Millewin;
using Beans;
using Utility;
using ServerResponseStatusTypes = Utility.Tools.ServerResponseStatusTypes;
using C128StartType = Utility.GenericUtils.C128StartType;
using TipoUtente = Eu.Teltaza.MilleCommons.Beans.TipoUtente;
using NotifyType = Eu.Teltaza.MilleCommons.Beans.NotifyType;
using LogLevel = Eu.Teltaza.MilleCommons.Beans.LogLevel;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// Classe base per i progetti dematerializzazione
    /// </summary>
    public abstract class DEMAT_BASE : IDemat, IDisposable
    {
        #region classe DematTimeoutException

        /// <summary>
        /// Exception type with the usual constructor set. The protected constructor rebuilds it
        /// from SerializationInfo, which the Serializable attribute needs when an instance crosses
        /// a serialization boundary.
        /// </summary>
        [Serializable]
        public class DematTimeoutException : Exception
        {
            public DematTimeoutException()
            {
            }
            public DematTimeoutException(string message)
                : base(message)
            {
            }
            public DematTimeoutException(string message, Exception inner)
                : base(message, inner)
            {
            }
            protected DematTimeoutException(
            SerializationInfo info,
            StreamingContext context)
                : base(info, context)
            { }
        }

        #endregion

        # region attributi protetti e privati

        /// <summary>
        /// One static log4net logger keyed on the base type, so messages from every derived project
        /// class are logged under DEMAT_BASE rather than under the project's own type name.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(DEMAT_BASE));
        private const string CRLF = "\n";
        /// <summary>
        /// Appended to user warnings when a send or cancellation reached the server but the local
        /// follow-up (reminder display or database update) failed, so the user knows the operation
        /// itself went through.
        /// </summary>
        private const string MSG_HELP_DESK = "Contattare il Servizio di Help Desk della Elvetia S.r.l.";

        /// <summary>
        /// Records why a row ended up on the red or cancellation path. The failure handler passes
        /// the chosen value on as its enum name, and Main turns a SuspensionGenesisType parameter
        /// back into a value with Enum.Parse. Member names therefore act as stored data: renaming
        /// one makes Enum.Parse throw for rows carrying the old name, and Main then aborts them.
        /// </summary>
        public enum GenesisTypes
        {
            UNDEFINED,
            /// <summary>
            /// Default genesis when Main sends a row red with no stored suspension. It is also used
            /// for cancellations started from Main, which read the NRE from the Nre parameter and
            /// reload the doctors from DataExt.
            /// </summary>
            MW,
            DEMAT_REJECTION_ERROR,
            DEMAT_CONNECTION_ERROR,
            /// <summary>
            /// Used when a send timed out and a cancellation is issued automatically. That
            /// cancellation takes its NRE from IupPreassegnato, reuses the doctors already set,
            /// writes 'demat_timeout_error' into genesis_type and shows no success notification.
            /// </summary>
            DEMAT_TIMEOUT_ERROR,
            DEMAT_NOT_ALLOWED_TYPE,
            DEMAT_IUP_NOT_PRESENT,
            DEMAT_TRANSFORMATION_FAILED,
            EXCEPTION_ON_DO_DEMAT_PRESCRIPTION
        }


        /// <summary>
        /// Da non modificare nelle classi di progetto
        /// </summary>
        public bool asyncNorvatecQueueManagment;

        /// <summary>
        /// Da valorizzare nella Init delle classi di progetto dematerializzazione
        /// </summary>
        protected DEMAT_utility.AsyncQueueManagementChoiceTypes projectChooseTypesOnConnectionError;

        /// <summary>
        /// Proprietà protetta (accessibile dalle sole classi derivate 
        /// dalla classe base <code><see cref="DEMAT_BASE"/></code>)
        /// <para>
        /// Oggetto del contratto <code><see cref="Elvetia.Millewin.Contract.IMillewin"/></code> 
        /// che rappresenta l'interfaccia di collegamento con MilleWin 
        /// </para>
        /// </summary>
        protected IMillewin millewin;                               // proprietà protetta che rappresenta l'interfaccia di collegamento con MilleWin 
        /// <summary>
        /// Credential manager built in Init from the millewin data manager, so it is null until
        /// Init has run.
        /// </summary>
        protected DAO.CredenzialiManager cm;

        /// <summary>
        /// Besides installation settings, this dictionary doubles as a session cache: Init reads
        /// the data manager from its 'datamanager' entry, and
        /// IsThisRedPrescriptionToBePrintButNotToBeSend stores the Convenzionato and
        /// HoMieCredenzialiDemat flags here for a MEDICO user.
        /// </summary>
        protected GateParameters glb_params;                        // proprietà protetta con dizionario dei parametri di installazione
        /// <summary>
        /// Assigned at the start of each Main call and changed in place by the processing paths:
        /// status, printed flag, dataset version, NRE, Iup, note, print buffer and the encoded
        /// DataExt parameters are all written back to this object.
        /// </summary>
        protected Elvetia.NORVATEC.Model.QueueRow prescriptionRow;         // impegnativa dematerializzazione
        /// <summary>
        /// The three doctors are reset to null by Main for each row and filled during SATPE
        /// handling. GetXmlMwCancellation reloads them from DataExt when the cancellation genesis
        /// is MW; otherwise it uses whatever values are present.
        /// </summary>
        protected User titolare;                                    // medico titolare
        protected User firmatario;                                  // firmatario impegnativa
        protected User intestatario;                                // intestatario impegnativa

        /// <summary>
        /// Stages of the prescription XML: as fetched, after ModifyMwPrescription, and after the
        /// project transform. GetXmlMwPrescriptionPre returns the Pre value unchanged whenever it
        /// is non-empty, which is why Main clears all three per row.
        /// GetDematXmlForAsyncRedPrescription declares locals with the same names and leaves these
        /// fields untouched.
        /// </summary>
        protected string xmlMwPrescriptionPre;
        protected string xmlMwPrescriptionPost;
        protected string xmlExternalPrescription;

        /// <summary>
        /// Backing field for disposizioniRegionali. The Obsolete attribute flags direct use, so
        /// code goes through the property, whose setter also copies the value into the row's
        /// parameters.
        /// </summary>
        [Obsolete("E' necessario usare la proprietà ''disposizioniRegionali'', non la variabile ''_disposizioniRegionali''")]
        private string _disposizioniRegionali;
        protected string disposizioniRegionali
        {
            get 
            {
                return _disposizioniRegionali;
            }
            set
            {
                _disposizioniRegionali = value;
                // A non-empty value is mirrored into DataExt under DispReg so it travels with the
                // queue row. A null or empty value, or a set before any row is assigned, only
                // updates the field. DoMemoStream later writes the value into the reminder's
                // DispReg node.
                if (!string.IsNullOrEmpty(value) && prescriptionRow != null)
                {
                    Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
                    QueueUtils.AddParameter(queue_parameters, "DispReg", value);
                    prescriptionRow.DataExt = QueueUtils.EncodeParameters(queue_parameters);
                }
            }
        }

        private bool isInitialized;

        private XslCompiledTransform xct;
        private XsltSettings xs;
        private XmlUrlResolver xur;
        
        /// <summary>
        /// Proprietà di identificazione del progetto. La valorizza la libreria base NORVATEC!!
        /// </summary>
        public string projectId { get; set; }

        /// <summary>
        /// Proprietà di identificazione del progetto. La valorizza la libreria base NORVATEC!!
        /// </summary>
        public string projectFilename { get; set; }

        /// <summary>
        /// Proprietà di identificazione del progetto. La valorizza la libreria base NORVATEC!!
        /// </summary>
        public string projectAssemblyName { get; set; }


        #endregion
        #region metodi protetti

        /// <summary>
        /// Whether DoDematPrescription must get a project IUP before sending; an empty one sends
        /// the row red. It also decides whether an automatic cancellation after a send timeout is
        /// possible, because that cancellation uses the preassigned IUP as its NRE.
        /// </summary>
        protected abstract bool IsIupRequiredForDemat();
        /// <summary>
        /// Whether DoRedPrescription must get an NRE through GetIupForRedPrescription. When true,
        /// an empty NRE aborts the row and skips the database update.
        /// </summary>
        protected abstract bool IsIupRequiredForRed();
        /// <summary>
        /// Chooses the red dataset version in DoRedPrescription: true turns '.0' into '.1' (for
        /// example '1.0' becomes '1.1'), false forces '1.0' outright.
        /// </summary>
        protected abstract bool IsBar1Bar2Required();
        /// <summary>
        /// Non-virtual and always true in this class, so Case 2 of
        /// IsThisRedPrescriptionToBePrintButNotToBeSend applies whenever the genesis is
        /// DEMAT_IUP_NOT_PRESENT.
        /// </summary>
        protected bool IsIupSourceTheSameForRedAndDemat() { return true; }
        /// <summary>
        /// When true, Main sends rows whose dataset version does not start with '2.' through
        /// DoDematPrescription instead of DoRedPrescription.
        /// </summary>
        protected virtual bool IsExternalServiceTheSameForRedAndDemat() { return false; }
        /// <summary>
        /// When true, DoRedPrescription empties ProgettoPerInvioSecondarioSAR for rows that fall
        /// back to red and carry that parameter.
        /// </summary>
        protected virtual bool IsSecondaryProjectEnabledOnlyForDemat() { return false; }
        /// <summary>
        /// When true, a successful server cancellation stores the result of
        /// GetXmlExternalForSecondaryCancellation in DataExt under rowData.
        /// </summary>
        protected virtual bool IsSecondaryProjectEnabledForDelete() { return false; }
        /// <summary>
        /// When true, a red row that is sent, not only printed, gets its external XML rebuilt with
        /// the NRE in place of the IUP. That XML is stored in the row's Note and ExDemat is set to
        /// 'True'.
        /// </summary>
        protected abstract bool IsDematXmlRequiredForAsyncRedPrescpription();
        /// <summary>
        /// Together with IsIupRequiredForDemat, decides whether a TIMEOUT_ERROR from the send
        /// triggers DoDematCancellation before the failure dialog or suspension.
        /// </summary>
        protected abstract bool IsCancellationRequiredOnPrescriptionTimeout();
        /// <summary>
        /// Makes a rejected row print-only through Case 1 of
        /// IsThisRedPrescriptionToBePrintButNotToBeSend. For NO_INTERNET_ERROR it also selects the
        /// sixth panel instead of the fifth.
        /// </summary>
        protected abstract bool IsRejectedDematPrescriptionToBePrintButNotToBeSend();
        /// <summary>
        /// Notification text shown by SendDematPrescription_Ok once the success core has stored the
        /// results; projects may override the wording.
        /// </summary>
        public virtual string SendDematPrescriptionOkMessage
        {
            get { return "Prescrizione dematerializzata inviata con successo"; }
        }

        /// <summary>
        /// Inserted into the 'not reachable' text built by GetMessageOnProcessPrescriptionResponse;
        /// the rejection text keeps its own fixed wording.
        /// </summary>
        public virtual string TipoServizioAccoglienza
        {
            get { return "Regionale/Centrale"; }
        }

        /// <summary>
        /// Checked by Main before each row. When true and the user is not a SOSTITUTO, Login must
        /// succeed or the row is aborted.
        /// </summary>
        protected abstract bool IsLoginRequested();
        /// <summary>
        /// Receives the fetched, decoded prescription XML. Returning false sends the row red with
        /// genesis DEMAT_NOT_ALLOWED_TYPE.
        /// </summary>
        protected abstract bool IsThisDematPrescriptionAllowed(string xmlMwPrescriptionPre);

        /// <summary>
        /// Default is empty. It is consulted only when IsSecondaryProjectEnabledForDelete is true,
        /// and its result is stored under rowData.
        /// </summary>
        protected virtual string GetXmlExternalForSecondaryCancellation(string id_paziente, string id_impegnativa, string dataExt)
        {
            return string.Empty;
        }

        /// <summary>
        /// An empty return means no IUP or NRE. The demat path then goes red with
        /// DEMAT_IUP_NOT_PRESENT, while the red path aborts the row; both use the out messages when
        /// provided.
        /// </summary>
        protected abstract string GetIupForDematPrescription(out string notifyMessage, out string internalMessage);
        protected abstract string GetIupForRedPrescription(out string notifyMessage, out string internalMessage);
        /// <summary>
        /// A non-empty result is the extra text passed to SuspendPrescription on rejection and on
        /// success suspension. The default empty string adds nothing.
        /// </summary>
        protected virtual string GetReasonToForcePrescription(string xmlMwPrescription)
        {
            return string.Empty;
        }
        /// <summary>
        /// An empty result counts as a failed transform, and DoDematPrescription goes red with
        /// DEMAT_TRANSFORMATION_FAILED. GetDematXmlForAsyncRedPrescription also calls it to rebuild
        /// the XML for red rows.
        /// </summary>
        protected abstract string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage);
        /// <summary>
        /// An empty result aborts the cancellation with the out message or a default text.
        /// </summary>
        protected abstract string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage);

        /// <summary>
        /// The returned status drives the switch in DoDematPrescription. A thrown DematException
        /// has its NotifyMessage shown to the user before the row goes red; any other exception
        /// goes red with a generic text.
        /// </summary>
        protected abstract ServerResponseStatusTypes SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage);
        /// <summary>
        /// genesisType lets the project tell a user-requested cancellation (MW) from one triggered
        /// by a send timeout.
        /// </summary>
        protected abstract ServerResponseStatusTypes SendDematCancellation(string xmlExternalCancellation, GenesisTypes genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage);

        protected abstract ServerResponseStatusTypes ProcessPrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage);
        protected abstract ServerResponseStatusTypes ProcessCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage);

        #endregion
        #region metodi pubblici

        /// <summary>
        /// Metodo utilizzato per la possibiltà, dalla classe derivata, di popolare informazioni utili 
        /// per button excutor in <code><see cref="BALDematDotNet"/></code>
        /// </summary>
        /// <param name="parameters">informazioni di configurazione installazione</param>
        /// <param name="_millewin">oggetto del contratto <code><see cref="Elvetia.Millewin.Contract.IMillewin"/></code> che rappresenta l'interfaccia di collegamento con MilleWin</param>
        /// <returns>informazioni utili per button excutor</returns>
        public virtual string DematVisualization(string parameters, IMillewin _millewin)
        {
            return string.Empty;
        }


        /// <summary>
        /// Metodo utilizzato per l'inizializzazione della classe (overriddable). Viene chiamato dal gate <code>Elvetia.NORVATEC.Gate.BALDematDotNet</code>
        /// </summary>
        /// <param name="glb_params">Parametri di installazione</param>
        public virtual void Init(string projectId, string fileName, string assemblyName, GateParameters glb_params)
        {
            // Overrides that skip this base call leave millewin and glb_params null, and the
            // prescription and cancellation paths dereference both.
            this.projectId = projectId;
            this.projectFilename = fileName;
            this.projectAssemblyName = assemblyName;
            this.glb_params = glb_params;
            // The cast fails if the 'datamanager' entry holds anything other than an IMillewin, so
            // the installation parameters must carry the data manager under that key.
            millewin = (IMillewin)glb_params.Parameter["datamanager"];
            cm = new DAO.CredenzialiManager(millewin);
            // Default is queued handling: failure responses suspend the row through
            // SuspendPrescription instead of opening a blocking dialog that asks to retry, go red
            // or cancel.
            asyncNorvatecQueueManagment = true;
            // Default panel for server-out and timeout failures. A derived Init can replace it
            // after calling this base version.
            projectChooseTypesOnConnectionError = DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_WARNING_PANEL;
        }


        public virtual void Close()
        {
            Tools.Nop();
        }

        #endregion
        #region login

        // login Millewin su Control Manager
        protected virtual bool Login(out string notifyMessage, out string internalMessage)
        {
            // The default always succeeds with empty messages. Projects that need authentication
            // override it; Main aborts the row when the override returns false.
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return true;
        }

        #endregion
        # region altri metodi

        private void Initialize(string xsltRelFileName)
        {
            xct = new XslCompiledTransform();
            xs = new XsltSettings(true, true);
            xur = new XmlUrlResolver();
            try
            {
                xct.Load(xsltRelFileName);
                isInitialized = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }


        /// <summary>
        /// Decides whether a red row is printed but not sent; DoRedPrescription then turns its
        /// version from '1.x' to '0.x'. The first three cases are tested in order. If none holds
        /// and the user is a MEDICO or SOSTITUTO, Case 4 works out convenzionato and
        /// hoMieCredenzialiDemat. If either is false, SostitutoNonConvenzionatoInvia equal to
        /// 'false', 'NON_INVIARE_NIENTE' or 'TIPO_INVIO_NULLO' means print only. In this
        /// implementation both out messages are always returned empty.
        /// </summary>
        public virtual bool IsThisRedPrescriptionToBePrintButNotToBeSend(GenesisTypes redPrescriptionGenesisType, out string notifyMessage, out string internalMessage)
        {
            bool rc = false;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
            // Caso 1
            if (redPrescriptionGenesisType == GenesisTypes.DEMAT_REJECTION_ERROR && IsRejectedDematPrescriptionToBePrintButNotToBeSend())
            {
                rc = true;
            }

            // Caso 2
            else if (redPrescriptionGenesisType == GenesisTypes.DEMAT_IUP_NOT_PRESENT && IsIupSourceTheSameForRedAndDemat())
            {
                rc = true;
            }

            // Caso 3
            else if (prescriptionRow.ConcessoSSN.ToLower() == "no")
            {
                // Case 3: ConcessoSSN equal to 'no' in any letter case makes the row print-only,
                // whatever its genesis.
                rc = true;
            }

            if (!rc)
            {
                // Caso 4 - Invia rosse solo quelle con titolare convenzionato: mi serve solo per i sostituti
                if (millewin.User.Tipo == TipoUtente.MEDICO || millewin.User.Tipo == TipoUtente.SOSTITUTO)
                {
                    // Filled either by a fresh lookup or from the glb_params cache below; both
                    // branches assign both flags before use.
                    bool convenzionato, hoMieCredenzialiDemat;
                    string sostitutoNonConvenzionatoInvia; // "dematematerialized": ricette trasformate in dematerializzate // "false" or "NON_INVIARE_NIENTE": non viene inviata nessun ricetta // "true" or "stampa su rossa": ricette vengono trasformate in Rosse

                    // On a cache miss both flags are computed. Only a MEDICO caches them, since
                    // for a substitute the doctor checked is the row's signer, which the code
                    // looks up anew for each row.
                    if (!glb_params.Parameter.ContainsKey("Convenzionato"))
                    {
                        // lancio una richiesta al metodo che verifica il convenzionamento e le credenziali in tabella credenziali

                        // se utente corrente è medico, e nell'xml non è presente la CF del medico, allora non posso andare a recuperare
                        // le informazioni necessarie su quessi medico.
                        if (millewin.User.Tipo == TipoUtente.MEDICO && string.IsNullOrEmpty(((User)millewin.User).CodiceFiscale))
                        {
                            // A MEDICO without a fiscal code cannot be looked up, so both flags
                            // are false. Case 4 then depends only on the send option.
                            convenzionato = false;
                            hoMieCredenzialiDemat = false;
                        }
                        else
                        {
                            User mio_medico = null;
                            if (millewin.User.Tipo == TipoUtente.MEDICO)
                            {
                                mio_medico = (User)millewin.User;
                            }
                            else
                            {
                                // A substitute checks the row's signing doctor, found from
                                // IdFirmatarioPrescrizioneMw in DataExt.
                                mio_medico = DaoTools.GetProfessionistaFromParamsByIdMw(glb_params, millewin, IdMwUser.GetIdMw(QueueUtils.GetParametro(queue_parameters, "IdFirmatarioPrescrizioneMw")));
                            }
                            // The per-doctor option no_credenziali equal to '1' clears both flags
                            // regardless of any other setting.
                            string no_credenziali_per_medico = millewin.GetOpzionePerAssociante(mio_medico.CodiceFiscale, "no_credenziali");
                            if (no_credenziali_per_medico == "1") // casella di spunta per opzione "medico non configurato per dematerializzazione"
                            {
                                convenzionato = false;
                                hoMieCredenzialiDemat = false;
                            }
                            else
                            {
                                // convenzionato comes from IsSostitutoCensitoAsl.
                                // hoMieCredenzialiDemat is false only for the exact option value
                                // 'NO', so an unset or empty option counts as true.
                                convenzionato = mio_medico.IsSostitutoCensitoAsl;
                                string flg_demat = millewin.GetOpzionePerAssociante(mio_medico.CodiceFiscale, "ho_mie_credenziali_demat");
                                if (flg_demat == "NO")
                                {
                                    hoMieCredenzialiDemat = false;
                                }
                                else
                                {
                                    hoMieCredenzialiDemat = true;
                                }
                            }
                        }

                        // salvo in glb_params le chiavi se l'utente corrente è medico
                        if (millewin.User.Tipo == TipoUtente.MEDICO)
                        {
                            // Both keys are added together. The later cache read of
                            // HoMieCredenzialiDemat relies on Convenzionato being present, since
                            // the check tests only that key.
                            glb_params.Parameter.Add("Convenzionato", convenzionato);
                            glb_params.Parameter.Add("HoMieCredenzialiDemat", hoMieCredenzialiDemat);
                        }
                    }
                    else
                    {
                        // Se ho gia' recuperato le informazioni sull'utente
                        convenzionato = (bool)glb_params.Parameter["Convenzionato"];
                        // Unboxing casts: the cached values must be bool, as stored above.
                        hoMieCredenzialiDemat = (bool)glb_params.Parameter["HoMieCredenzialiDemat"];
                    }

                    // identifico cosa fare con le ricette per sostitutoo
                    sostitutoNonConvenzionatoInvia = QueueUtils.GetParametro(queue_parameters, "SostitutoNonConvenzionatoInvia");
                    // recupero se è un medico oppure un sostituto
                    if (!convenzionato || !hoMieCredenzialiDemat)
                    {
                        // Any other option value leaves rc false, so the red prescription is sent
                        // even though the doctor is not convenzionato or lacks own credentials.
                        if (sostitutoNonConvenzionatoInvia == "false" || sostitutoNonConvenzionatoInvia == "NON_INVIARE_NIENTE" || sostitutoNonConvenzionatoInvia == "TIPO_INVIO_NULLO")
                        {
                            rc = true;
                        }
                    }
                }
            }

            return rc;
        }

        public void Dispose()
        {
        }


        /// <summary>
        /// Metodo utilizzato per processare la prescrizione corrente passata come parametro dal gate <code>Elvetia.NORVATEC.Gate.BALDematDotNet</code>
        /// </summary>
        /// <param name="prescription">informazioni sulla prescrizione corrente</param>
        public void Main(Elvetia.NORVATEC.Model.QueueRow prescription)
        {
            // Per-row state is reset first because the same instance handles successive rows.
            // Otherwise doctors or XML left from an earlier row would reach this one;
            // GetXmlMwPrescriptionPre, for instance, returns a non-empty cached Pre as is.
            prescriptionRow = prescription;

            xmlMwPrescriptionPre = string.Empty;
            xmlMwPrescriptionPost = string.Empty;
            xmlExternalPrescription = string.Empty;

            firmatario = null;
            titolare = null;
            intestatario = null;

            // The encoded DataExt carries every routing input. Servizio 'SATPE' inserts, 'SAASPE'
            // cancels, and anything else deletes the row from the queue.
            Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
            string info_servizio = QueueUtils.GetParametro(queue_parameters, "Servizio");

            try // prova a loggare con il control manager l'utente
            {
                if (IsLoginRequested())
                {
                    string notifyMessage = string.Empty;
                    string internalMessage = string.Empty;
                    // Substitutes skip Login. On failure the row is aborted and the user is asked
                    // whether to exit: a confirmation returns at once, otherwise execution falls
                    // through to the service handling below.
                    if (millewin.User.Tipo != TipoUtente.SOSTITUTO && !Login(out notifyMessage, out internalMessage))
                    {
                        DEMAT_utility.AbortDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, notifyMessage, "problemi nella gestione login (" + internalMessage + ")");
                        if (ManagerProxy.getInstance().DebugMessageManager.ShowWarningAndAskConfirmationToExit("LOGIN FALLITO", string.Empty, string.Empty, true))
                        {
                            // se ho giocato x esc ... se va male esco!
                            return;
                        }
                    }
                }
            }
            catch (Exception e)     // log solo errori interni del progetto
            {
                // Any exception while deciding or performing login aborts the row and ends Main
                // before the prescription is looked at.
                logger.Error("problemi nella gestione login", e);
                DEMAT_utility.AbortDispatch(prescription, MethodInfo.GetCurrentMethod().Name, "problemi nella gestione login", "problemi nella gestione login: " + e.Message);
                return;
            }

            try 
            {
                #region Inserimento impegnativa demat

                // PRESCRIZIONE
                if (info_servizio == "SATPE") // INSERIMENTO PRESCRIZIONE
                {
                    # region caso prescrizione

                    // recupero parametri necessari
                    string id_paziente = QueueUtils.GetParametro(queue_parameters, "IdAssistitoMw");
                    string id_prescrizione = QueueUtils.GetParametro(queue_parameters, "IdImpegnativaMw");
                    // Both ids are mandatory. The exception thrown here is caught at the bottom of
                    // Main and becomes an abort naming the missing id.
                    if (string.IsNullOrEmpty(id_paziente) || string.IsNullOrEmpty(id_prescrizione))
                    {
                        logger.Error((string.IsNullOrEmpty(id_paziente) ? "Id assistito" : "Id impegnativa") + " NON passato dal gate: impossibile inviare la prescrizione.");
                        throw new Exception((string.IsNullOrEmpty(id_paziente) ? "Id assistito" : "Id impegnativa") + " NON passato dal gate: impossibile inviare la prescrizione.");
                    }

                    // The signer id stored in the row. A substitute resolves it to a User; for a
                    // doctor it is only compared with the current user's id.
                    IdMwUser idFirmatario = IdMwUser.GetIdMw(QueueUtils.GetParametro(queue_parameters, "IdFirmatarioPrescrizioneMw"));
                    if (millewin.User.Tipo == TipoUtente.SOSTITUTO) // INVIO FATTO DA UN SOSTITUTO
                    {
                        firmatario = DaoTools.GetProfessionistaFromParamsByIdMw(glb_params, millewin, idFirmatario);
                    }
                    else // INVIO FATTO DA UN MEDICO
                    {
                        IdMwUser idMio = millewin.User.IdMw;

                        firmatario = (User)millewin.User;
                        // il firmatario può essere stato cambiato da un medico dell'associazione in fase di ricezione della prescrizione in RAP
                        // in questo caso lo cambio anche in Millewin
                        if (!idMio.IdEsa.Equals(idFirmatario.IdEsa))
                        {
                            // Ids are compared on IdEsa only. When another doctor took over the
                            // row, the current doctor stays as firmatario, and
                            // SetExtendedImpegnativa stores the current doctor's id as FIRMATARIO
                            // for this patient and prescription.
                            ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Il medico " + ((INorvatecUser)millewin.User).Nome + " " + ((INorvatecUser)millewin.User).Cognome + " ha preso in carico una ricetta inizialmente destinata al collega " 
                                + firmatario.Nome + " " + firmatario.Cognome + ". Dato che il firmatario è colui che valida e invia la ricetta, cambio il firmatario sia nel tracciato che in Millewin.");
                            millewin.SetExtendedImpegnativa(id_paziente, id_prescrizione, "FIRMATARIO", idMio.IdEsa);
                        }
                    }
                    // A null signer ends the row through Main's catch as an abort; nothing is sent
                    // or printed.
                    if (firmatario == null)
                    {
                        logger.Error("Impossibile recuperare il firmatario della ricetta: la prescrizione non può essere inviata.");
                        throw new Exception("Impossibile recuperare il firmatario della ricetta: la prescrizione non può essere inviata.");
                    }

                    // A missing titolare id is recovered from the patient record through
                    // GetIdTitolareFromIdPaziente; only if that also fails does the row abort.
                    IdMwUser idTitolare = IdMwUser.GetIdMw(QueueUtils.GetParametro(queue_parameters, "IdTitolareAssistitoMw"));
                    if (idTitolare == null)
                    {
                        ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Id titolare NON passato dal gate: lo determino autonomamente");
                        idTitolare = IdMwUser.GetIdMw(millewin.GetIdTitolareFromIdPaziente(id_paziente));
                        if (idTitolare == null)
                        {
                            logger.Error("Impossibile recuperare l'id del titolare assitito: la prescrizione non può essere inviata.");
                            throw new Exception("Impossibile recuperare l'id del titolare assitito: la prescrizione non può essere inviata.");
                        }
                    }
                    titolare = DaoTools.GetProfessionistaFromParamsByIdMw(glb_params, millewin, idTitolare);
                    if (titolare == null)
                    {
                        logger.Error("Impossibile recuperare il titolare del paziente: la prescrizione non può essere inviata.");
                        throw new Exception("Impossibile recuperare il titolare del paziente: la prescrizione non può essere inviata.");
                    }

                    // The heading doctor is derived from signer and owner for this patient. All
                    // three doctors are non-null past this point, which DoDematPrescription and
                    // DoRedPrescription depend on.
                    intestatario = DaoTools.GetIntestatarioCorrente(DaoTools.IntestatarioTypes.INTESTATARIO_INVIO_FROM_NORVATEC, firmatario, titolare, string.Empty, millewin, false, id_paziente);
                    if (intestatario == null)
                    {
                        logger.Error("Impossibile recuperare l'intestatario della ricetta: la prescrizione non può essere inviata.");
                        throw new Exception("Impossibile recuperare l'intestatario della ricetta: la prescrizione non può essere inviata.");
                    }
                    // A dataset version starting with '2.' marks a dematerialized row. Other
                    // versions go demat only when the project uses one service for red and demat;
                    // otherwise they go red.
                    if (prescriptionRow.DataSetVersion.StartsWith("2.") || IsExternalServiceTheSameForRedAndDemat())
                    {
                        DoDematPrescription();
                    }
                    else
                    {
                        // With no stored suspension, the red row gets genesis MW and a fixed
                        // message.
                        GenesisTypes redPrescriptionGenesisType = GenesisTypes.MW;
                        string redPrescriptionNotifyMessage = "stampa su ricetta rossa richiesta da Millewin.";
                        string strSuspensionGenesisType = QueueUtils.GetParametro(queue_parameters, "SuspensionGenesisType");
                        // A row resumed after suspension carries a genesis name and message.
                        // Connection and rejection geneses get the stored message wrapped in an
                        // explanatory text; other geneses use it as is.
                        if (!string.IsNullOrEmpty(strSuspensionGenesisType))
                        {
                            // Enum.Parse throws on an unknown name, which aborts the row through
                            // the catch at the end of Main.
                            redPrescriptionGenesisType = (GenesisTypes)Enum.Parse(typeof(GenesisTypes), strSuspensionGenesisType);
                            redPrescriptionNotifyMessage = QueueUtils.GetParametro(queue_parameters, "SuspensionGenesisMessage");
                            if (redPrescriptionGenesisType == GenesisTypes.DEMAT_CONNECTION_ERROR)
                            {
                                redPrescriptionNotifyMessage = "problemi di connettività (" + redPrescriptionNotifyMessage + ") -> dematerializzata trasformata in rossa dal medico";
                            }
                            else if (redPrescriptionGenesisType == GenesisTypes.DEMAT_REJECTION_ERROR)
                            {
                                redPrescriptionNotifyMessage = "dematerializzata scartata dal server (" + redPrescriptionNotifyMessage + ") e trasformata in rossa dal medico";
                            }
                        }
                        // notifyMessage is passed empty. The built text goes as the internal
                        // message, which DoRedPrescription appends after 'TRASFORMATA IN ROSSA: '
                        // when the red row is sent.
                        DoRedPrescription(redPrescriptionGenesisType, string.Empty, redPrescriptionNotifyMessage);
                    }

                    # endregion
                }

                // CANCELLAZIONE
                else if (info_servizio == "SAASPE")
                {
                    // Cancellation follows the dataset version too: '2.x' is cancelled on the
                    // server, anything else is only marked cancelled on the row.
                    if (prescriptionRow.DataSetVersion.StartsWith("2."))
                    {
                        DoDematCancellation(GenesisTypes.MW);
                    }
                    else
                    {
                        DoRedCancellation(GenesisTypes.MW);
                    }
                }

                // ERRORE
                else
                {
                    // Unknown service codes remove the row, and both messages name the code
                    // received.
                    DEMAT_utility.DeleteDispatch(prescription, MethodInfo.GetCurrentMethod().Name, "tipo servizio (" + info_servizio + ") non gestito", "RIGA ANNULLATA: tipo servizio (" + info_servizio + ") non gestito");
                }

                #endregion
            }
            catch (Exception e)     // unica exception bloccates
            {
                // Single outer catch. Every exception escaping the SATPE or SAASPE handling,
                // including those thrown above for missing data, becomes an abort with the
                // exception message.
                logger.Error("problemi nella gestione prescrizione", e);
                DEMAT_utility.AbortDispatch(prescription, MethodInfo.GetCurrentMethod().Name, "problemi nella gestione prescrizione", "problemi nella gestione prescrizione: " + e.Message);
            }
        }

        /// <summary>
        /// Turns the current row into a red prescription. The version is rewritten: '2.' becomes
        /// '1.', then '.0' becomes '.1' when two bars are required, or the whole value becomes
        /// '1.0'. If the row is print-only, '1.' becomes '0.'. Print-only rows end with a warning
        /// dispatch; sent rows may first get an NRE and an audit XML. Both update the database
        /// through UpdateDbMwForRedPrescription, except when the NRE lookup aborts the row. Any
        /// exception aborts the row.
        /// </summary>
        protected virtual void DoRedPrescription(GenesisTypes redPrescriptionGenesisType, string notifyMessage, string internalMessage)
        {
            Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
            try
            {
                // inizializzazze variabili
                prescriptionRow.ProjectName = QueueUtils.GetParametro(queue_parameters, "Progetto");
                // The row goes back to INSERITA and not printed before its version and print data
                // are rewritten below.
                prescriptionRow.Status = Elvetia.NORVATEC.Model.PrescriptionStatus.INSERITA;
                prescriptionRow.Printed = false;
                // Worked example: '2.0' becomes '1.0', then '1.1' with two bars or '1.0' without,
                // and '0.1' or '0.0' if print-only. A row already at '0.0' skips the rewrite and
                // is print-only.
                prescriptionRow.DataSetVersion = prescriptionRow.DataSetVersion.Replace("2.", "1.");
                if (prescriptionRow.DataSetVersion != "0.0")
                {
                    if (IsBar1Bar2Required())
                    {
                        prescriptionRow.DataSetVersion = prescriptionRow.DataSetVersion.Replace(".0", ".1");
                    }
                    else
                    {
                        prescriptionRow.DataSetVersion = "1.0"; // non serve la barra2
                    }
                }

                # region valuto se invio o no la prescrizione come rossa
                string redPrescriptionToBePrintButNotToBeSendNotifyMessage = string.Empty;
                string redPrescriptionToBePrintButNotToBeSendInternalMessage = string.Empty;
                // Only '1.x' rows can be demoted. The out messages from the check are empty in
                // this class's implementation, so the dispatch text below usually has no suffix.
                if (prescriptionRow.DataSetVersion.StartsWith("1.") && IsThisRedPrescriptionToBePrintButNotToBeSend(redPrescriptionGenesisType, out redPrescriptionToBePrintButNotToBeSendNotifyMessage, out redPrescriptionToBePrintButNotToBeSendInternalMessage))
                {
                    prescriptionRow.DataSetVersion = prescriptionRow.DataSetVersion.Replace("1.", "0.");
                }
                #endregion

                if (prescriptionRow.DataSetVersion.StartsWith("0."))
                {
                    // Adds ': ' only when there is text, so the dispatch reads for example
                    // 'STAMPATA E INVIATA' or 'STAMPATA E INVIATA: reason'.
                    redPrescriptionToBePrintButNotToBeSendInternalMessage = (!string.IsNullOrEmpty(redPrescriptionToBePrintButNotToBeSendInternalMessage) ? (": " + redPrescriptionToBePrintButNotToBeSendInternalMessage) : redPrescriptionToBePrintButNotToBeSendInternalMessage);
                    // The key of the print stream names the paper kind. The value 'bianca' in any
                    // case drops the word ROSSA from the substitute's message, giving 'STAMPATA ED
                    // INVIATA AL MEDICO'.
                    KeyValuePair<string, string> printStream = GenericUtils.GetPrintStream(prescriptionRow.PrintBuffer);
                    string redPrescriptionMessage = string.Empty;
                    if (millewin.User.Tipo == TipoUtente.SOSTITUTO)
                    {
                        // For a substitute, without direct printing or for one specific Progetto
                        // value, the row is only forwarded to the doctor and nothing is printed
                        // locally.
                        if (!Elvetia.NORVATEC.Contract.GlobalsNorvatec.StampaDiretta || QueueUtils.GetParametro(queue_parameters, "Progetto") == "SISS")
                        {
                            redPrescriptionMessage = "INVIATA AL MEDICO";
                        }
                        else
                        {
                            string s = (printStream.Key.ToLower() == "bianca") ? "" : "ROSSA ";
                            redPrescriptionMessage = string.Format("STAMPATA {0}ED INVIATA AL MEDICO", s);
                        }
                    }
                    else
                    {
                        redPrescriptionMessage = "STAMPATA E INVIATA";
                    }
                    // The print-only outcome is a warning dispatch, not an abort. The caller's
                    // notifyMessage is what the user sees.
                    DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, notifyMessage, redPrescriptionMessage + redPrescriptionToBePrintButNotToBeSendInternalMessage);
                }
                else
                {
                    string notifyMessage2 = string.Empty;
                    string internalMessage2 = string.Empty;
                    string nre = string.Empty;

                    # region gestisco eventuale cambio progetto e prescrizioni miste (ricetta dematerializzabile, ma poi materializzabile per autorizzazioni mancanti)
                    // basta attraverso i due parametri controllo se il progetto è gestito in mirapico o meno
                    if (IsSecondaryProjectEnabledOnlyForDemat() && !string.IsNullOrEmpty(QueueUtils.GetParametro(queue_parameters, "ProgettoPerInvioSecondarioSAR")))
                    {
                        // The emptied value reaches DataExt only if a later step re-encodes
                        // queue_parameters, as the NRE and audit branches below do.
                        QueueUtils.AddParameter(queue_parameters, "ProgettoPerInvioSecondarioSAR", string.Empty);
                    }
                    #endregion

                    // genero l'nre
                    if (IsIupRequiredForRed())
                    {
                        // Falls back to IdIntestatarioMw in DataExt when no heading doctor with a
                        // fiscal code is set, since the NRE is requested for that doctor.
                        if (intestatario == null || string.IsNullOrEmpty(intestatario.CodiceFiscale))
                        {
                            IdMwUser idIntestatario = IdMwUser.GetIdMw(QueueUtils.GetParametro(queue_parameters, "IdIntestatarioMw"));
                            intestatario = DaoTools.GetProfessionistaFromParamsByIdMw(glb_params, millewin, idIntestatario);
                        }
                        // Project hook. An empty NRE aborts the row below and returns before the
                        // database update.
                        nre = GetIupForRedPrescription(out notifyMessage2, out internalMessage2);

                        if (!string.IsNullOrEmpty(nre))
                        {
                            // inserisco nre ricetta rossa ex demat in dataext e in iup
                            QueueUtils.AddParameter(queue_parameters, "Nre", nre);
                            // The NRE is stored three ways: as Nre in DataExt, which
                            // DoDematCancellation reads for MW cancellations; as the row's Iup;
                            // and in the print buffer, which is then recomputed from the updated
                            // buffer.
                            prescriptionRow.DataExt = QueueUtils.EncodeParameters(queue_parameters);
                            prescriptionRow.Iup = nre;
                            // inserisco nre ricetta rossa ex demat al posto dello IUP solo ai fini di stampa
                            prescriptionRow.PrintBuffer = Eu.Teltaza.MilleCommons.Utility.MilleUtils.SetIupPrintBuffer(nre, prescriptionRow.PrintBuffer);
                            prescriptionRow.PrintBuffer = MwPrint.GetPrintStreamValue(prescriptionRow.PrintBuffer);
                        }
                        else
                        {
                            // Falls back to a default text when the project gave no reason for the
                            // missing IUP.
                            internalMessage2 = !string.IsNullOrEmpty(internalMessage2) ? internalMessage2 : "iup per ricetta rossa non recuperato";
                            logger.Warn(internalMessage2);
                            DEMAT_utility.AbortDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, notifyMessage2, internalMessage2);
                            return;
                        }
                    }

                    // genero xml per auditing ricetta ex-demat per error connection
                    if (IsDematXmlRequiredForAsyncRedPrescpription())
                    {
                        // A local that hides the field of the same name. It holds the external XML
                        // rebuilt with the NRE in place of the IUP, which goes to Note while
                        // ExDemat is set to 'True' (bool.ToString).
                        string xmlMwPrescriptionPost = GetDematXmlForAsyncRedPrescription(nre);
                        // An empty result means data was missing or the helper already aborted the
                        // row; Note and DataExt then stay unchanged.
                        if (xmlMwPrescriptionPost != string.Empty)
                        {
                            prescriptionRow.Note = xmlMwPrescriptionPost;
                            QueueUtils.AddParameter(queue_parameters, "ExDemat", true.ToString());
                            prescriptionRow.DataExt = QueueUtils.EncodeParameters(queue_parameters);
                        }
                    }

                    // The parameter is reused to hold ': reason' or empty, so the dispatch reads
                    // 'TRASFORMATA IN ROSSA' optionally followed by the reason.
                    internalMessage = !string.IsNullOrEmpty(internalMessage) ? (": " + internalMessage) : string.Empty;
                    logger.Warn(internalMessage);
                    DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, notifyMessage, "TRASFORMATA IN ROSSA" + internalMessage);
                }

                // Runs for print-only and sent rows alike. It reads intestatario's fiscal code; a
                // null intestatario raises inside the try and the row is aborted.
                DEMAT_utility.UpdateDbMwForRedPrescription(prescriptionRow.DataExt, projectId, prescriptionRow.DataSetVersion, intestatario.CodiceFiscale, millewin);
            }
            catch (Exception e)
            {
                logger.Error("problemi nella gestione ricetta rossa", e);
                DEMAT_utility.AbortDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "problemi nella gestione ricetta rossa", "problemi nella gestione ricetta rossa: " + e.Message);
            }
        }



        /// <summary>
        /// Sends the row as dematerialized through consecutive guarded steps. Each step catches its
        /// own exceptions and, like a refusal, falls back to DoRedPrescription with a genesis
        /// naming the step, so step failures do not reach Main's catch. Only the final response
        /// handling aborts instead of going red. It needs firmatario, titolare and intestatario set
        /// by Main. ProcessPrescriptionReponseDialogManagerOnFailure calls it again when the user
        /// chooses RETRY.
        /// </summary>
        protected void DoDematPrescription()
        {
            ServerResponseStatusTypes serverResponseStatusType = ServerResponseStatusTypes.UNDEFINED;
            string xmlInternalResponse = string.Empty;
            string notifyMessage = string.Empty;
            string internalMessage = string.Empty;

            Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);

            #region ottengo xml con prescrizione da Millewin
            try
            {
                // recupero parametri
                string id_paziente = QueueUtils.GetParametro(queue_parameters, "IdAssistitoMw");
                string id_prescrizione = QueueUtils.GetParametro(queue_parameters, "IdImpegnativaMw");

                // get prescription from mw
                xmlMwPrescriptionPre = QueueUtils.GetParametro(queue_parameters, "PublImpegnativa");
                if (string.IsNullOrEmpty(xmlMwPrescriptionPre))
                {
                    // On the first fetch, DATA is set to today's date in yyyy-MM-dd form before
                    // the XML is generated.
                    millewin.SetExtendedImpegnativa(id_paziente, id_prescrizione, "DATA", DateTime.Now.ToString("yyyy-MM-dd"));
                    // An empty result is encoded as well, leaving an empty parameter, so a later
                    // run fetches again.
                    xmlMwPrescriptionPre = GetXmlMwPrescriptionPre();
                    // serializzo per poter reinviare l'xml preso da MW
                    byte[] bytes = Encoding.UTF8.GetBytes(xmlMwPrescriptionPre);
                    string serializedXmlMwPrescriptionPre = Convert.ToBase64String(bytes, 0, bytes.Length);
                    QueueUtils.AddParameter(queue_parameters, "PublImpegnativa", serializedXmlMwPrescriptionPre);
                    prescriptionRow.DataExt = QueueUtils.EncodeParameters(queue_parameters);
                }
                else // serializzato per poter reinviare l'xml preso da MW
                {
                    // Decodes the Base64 stored by an earlier run back to UTF-8 text.
                    xmlMwPrescriptionPre = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(xmlMwPrescriptionPre));
                }

                // Empty XML means GetXmlMwPrescriptionPre already dispatched the row (delete or
                // abort), so nothing more is done and the row is not sent red.
                if (xmlMwPrescriptionPre == string.Empty) // timeout scaduto (ricetta risulta già cancellata nel DB)
                {
                    return;
                }
                // A string made only of hex digits is treated as hex-encoded text and converted
                // back with esa2string before use.
                if (Tools.OnlyHexInString(xmlMwPrescriptionPre))
                {
                    xmlMwPrescriptionPre = GenericUtils.esa2string(xmlMwPrescriptionPre);
                }
            }
            catch (Exception e)
            {
                logger.Error("problemi nella gestione ricetta dematerializzata", e);
                // Each step keeps a prefix naming the step plus e.Message as the internal reason.
                // The user text says the row will still be printed red.
                DoRedPrescription(GenesisTypes.EXCEPTION_ON_DO_DEMAT_PRESCRIPTION, "problemi nella gestione della ricetta dematerializzata.\r\nVerrà comunque stampata come rossa.", e.Message);
                return;
            }
            #endregion

            #region verifico se la prescrizione corrente è inviabile come dematerializzata
            try
            {
                // deve essere inviata come rossa
                if (!IsThisDematPrescriptionAllowed(xmlMwPrescriptionPre))
                {
                    DoRedPrescription(GenesisTypes.DEMAT_NOT_ALLOWED_TYPE, "il tipo di prescrizione corrente non è attualmente inviabile come dematerializzata.\r\nVerrà comunque stampata come rossa.", "tipo di prescrizione non attualmente inviabile come dematerializzata");
                    return;
                }
            }
            catch (Exception e)
            {
                logger.Error("problemi nella gestione ricetta dematerializzata", e);
                DoRedPrescription(GenesisTypes.EXCEPTION_ON_DO_DEMAT_PRESCRIPTION, "problemi nella gestione della ricetta dematerializzata.\r\nVerrà comunque stampata come rossa.", "fallita verify if type allowed: " + e.Message);
                return;
            }
            #endregion

            #region genero id relativo a progetto quando richiesto dal progetto (ex-IUP)
            string iupForDematPrescription = string.Empty;
            try
            {
                if (IsIupRequiredForDemat())
                {
                    string notifyMessage2, internalMessage2;
                    // The IUP is saved as IupPreassegnato even when empty. A later timeout
                    // cancellation reads this parameter as its NRE.
                    iupForDematPrescription = GetIupForDematPrescription(out notifyMessage2, out internalMessage2);
                    // DataExt is decoded again because the project hook may have rewritten it, for
                    // example when blocked credentials are recorded during the NRE request.
                    queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
                    QueueUtils.AddParameter(queue_parameters, "IupPreassegnato", iupForDematPrescription);
                    prescriptionRow.DataExt = QueueUtils.EncodeParameters(queue_parameters);

                    // Se non ho iup dal progetto devo stampala rossa
                    if (string.IsNullOrEmpty(iupForDematPrescription))
                    {
                        internalMessage2 = !string.IsNullOrEmpty(internalMessage2) ? internalMessage2 : "iup per demat non recuperato";
                        // param3 is ': reason' or empty, giving for example '...dematerializzata:
                        // reason.' in the user text.
                        string param3 = !string.IsNullOrEmpty(notifyMessage2) ? (": " + notifyMessage2) : string.Empty;
                        logger.Warn(internalMessage2);
                        DoRedPrescription(GenesisTypes.DEMAT_IUP_NOT_PRESENT, "la prescrizione corrente non è inviabile come dematerializzata" + param3 + ".\r\nVerrà comunque stampata come rossa.", internalMessage2);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("problemi nella gestione ricetta dematerializzata", e);
                DoRedPrescription(GenesisTypes.EXCEPTION_ON_DO_DEMAT_PRESCRIPTION, "problemi nella gestione della ricetta dematerializzata.\r\nVerrà comunque stampata come rossa.", "fallita get iup for demat: " + e.Message);
                return;
            }
            #endregion

            #region modifico prescrizione ottenuta da Millewin
            try
            {
                // Patches the fetched XML with the doctors, the IUP (possibly empty) and the
                // owner's addon, and keeps the result in the field for the response handlers.
                xmlMwPrescriptionPost = ModifyMwPrescription(xmlMwPrescriptionPre, iupForDematPrescription);
            }
            catch (Exception e)
            {
                logger.Error("problemi nella gestione ricetta dematerializzata", e);
                DoRedPrescription(GenesisTypes.EXCEPTION_ON_DO_DEMAT_PRESCRIPTION, "problemi nella gestione della ricetta dematerializzata.\r\nVerrà comunque stampata come rossa.", "fallita modify prescription da mw: " + e.Message);
                return;
            }
            #endregion

            #region trasformo la prescrizione da formato mw a formato dematerializzato come lo vuole il server
            try
            {
                // Kept in the field so the exact transformed text is what gets sent; a copy also
                // goes to a debug log file.
                xmlExternalPrescription = GetXmlExternalPrescription(xmlMwPrescriptionPost, out notifyMessage, out internalMessage);
                ManagerProxy.getInstance().DebugLogManager.LogFile(xmlExternalPrescription, "norvatec_external_prescription.xml", true);
                if (string.IsNullOrEmpty(xmlExternalPrescription))
                {
                    internalMessage = !string.IsNullOrEmpty(internalMessage) ? internalMessage : "Fallita trasformazione da xml_mw a xml_dematerializzata";
                    logger.Warn(internalMessage);
                    string param3 = !string.IsNullOrEmpty(notifyMessage) ? (": " + notifyMessage) : string.Empty;
                    DoRedPrescription(GenesisTypes.DEMAT_TRANSFORMATION_FAILED, "la prescrizione corrente non è attualmente inviabile come dematerializzata" + param3 + ".\r\nVerrà comunque stampata come rossa.", internalMessage);
                    return;
                }
            }
            catch (Exception e)
            {
                logger.Error("problemi nella gestione ricetta dematerializzata", e);
                DoRedPrescription(GenesisTypes.EXCEPTION_ON_DO_DEMAT_PRESCRIPTION, "problemi nella gestione della ricetta dematerializzata.\r\nVerrà comunque stampata come rossa.", "fallita get request: " + e.Message);
                return;
            }
            #endregion

            #region invio prescrizione dematerializzata
            try
            {
                // ForcedDemat in DataExt is parsed with bool.TryParse, so 'true' in any letter
                // case counts and anything else, including a missing value, is false.
                bool forcedDemat = false;
                bool.TryParse(QueueUtils.GetParametro(queue_parameters, "ForcedDemat"), out forcedDemat);
                if (forcedDemat)
                {
                    serverResponseStatusType = SendForcedDematPrescription(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
                }
                else
                {
                    serverResponseStatusType = SendDematPrescription(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
                }
            }
            catch(DematException ex)
            {
                logger.Error("problemi nella gestione ricetta dematerializzata", ex);
                // A DematException carries a user-facing NotifyMessage, shown between the standard
                // lines before the row goes red.
                DoRedPrescription(GenesisTypes.EXCEPTION_ON_DO_DEMAT_PRESCRIPTION, "Problemi nella gestione della ricetta dematerializzata.\r\n" + ex.NotifyMessage + "\r\nVerrà comunque stampata come rossa.", "fallita send request: " + ex.Message);
                return;
            }
            catch (Exception e)
            {
                logger.Error("problemi nella gestione ricetta dematerializzata", e);
                DoRedPrescription(GenesisTypes.EXCEPTION_ON_DO_DEMAT_PRESCRIPTION, "problemi nella gestione della ricetta dematerializzata.\r\nVerrà comunque stampata come rossa.", "fallita send request: " + e.Message);
                return;
            }
            #endregion

            #region processo risposta server
            try
            {
                // Maps the server status to a handler. UNDEFINED or any status not listed matches
                // no case, and nothing further happens to the row.
                switch (serverResponseStatusType)
                {
                    case ServerResponseStatusTypes.SUCCESFULLY_RESPONSE:
                        SendDematPrescription_Ok(xmlMwPrescriptionPost, notifyMessage, internalMessage, xmlInternalResponse);
                        break;
                    case ServerResponseStatusTypes.SUCCESFULLY_WITH_WARNING_RESPONSE:
                        SendDematPrescription_WarningError(xmlMwPrescriptionPost, notifyMessage, internalMessage, xmlInternalResponse);
                        break;
                    // Rejection and the three connectivity errors share one handler, which may
                    // cancel on timeout and then suspends the row or asks the user.
                    case ServerResponseStatusTypes.REJECTED_RESPONSE:
                    case ServerResponseStatusTypes.NO_INTERNET_ERROR:
                    case ServerResponseStatusTypes.SERVER_OUT_ERROR:
                    case ServerResponseStatusTypes.TIMEOUT_ERROR:
                        SendDematPrescription_Failure(serverResponseStatusType, xmlMwPrescriptionPost, notifyMessage, internalMessage);
                        break;
                    // The server accepted but asked for a red prescription, so the row goes red
                    // with the rejection genesis and a fixed internal message.
                    case ServerResponseStatusTypes.SUCCESFULLY_RESPONSE_DO_RED:
                        SendDematPrescription_Ok_Do_Red(xmlMwPrescriptionPost, notifyMessage, internalMessage);
                        break;
                }
            }
            catch (Exception e)
            {
                logger.Error("problemi nella gestione ricetta dematerializzata", e);
                // The send has already happened at this point, so a failure while handling the
                // response aborts instead of going red.
                DEMAT_utility.AbortDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "problemi nella gestione ricetta dematerializzata", "eccezione nella processa response: " + e.Message);
            }
            #endregion
        }

        /// <summary>
        /// For projects with a separate forced-send call. The default passes all arguments to
        /// SendDematPrescription unchanged.
        /// </summary>
        protected virtual ServerResponseStatusTypes SendForcedDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            return SendDematPrescription(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }


        /// <summary>
        /// Cancels a row that is not dematerialized, only on the row itself: no server call is
        /// made. The status becomes ANNULLATA_ALTRO_METODO, the row is marked printed and the note
        /// records the cancellation.
        /// </summary>
        protected void DoRedCancellation(GenesisTypes genesisType)
        {
            prescriptionRow.Status = Elvetia.NORVATEC.Model.PrescriptionStatus.ANNULLATA_ALTRO_METODO;
            prescriptionRow.Printed = true;
            prescriptionRow.Note = "CANCELLATA CON SUCCESSO";
            MarkPrescriptionAsDeleted();
        }

        /// <summary>
        /// Cancels a dematerialized prescription on the server through guarded steps like
        /// DoDematPrescription: find the NRE, build the local cancellation XML, transform it, send
        /// it and handle the status. There is no red fallback: a failing step calls
        /// AbortCancellation and returns. The genesis picks the NRE source, Nre for MW and
        /// IupPreassegnato otherwise, and is passed on so a timeout-triggered cancellation stays
        /// silent on success.
        /// </summary>
        protected void DoDematCancellation(GenesisTypes genesisType)
        {
            ServerResponseStatusTypes serverResponseStatusType = ServerResponseStatusTypes.UNDEFINED;
            Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
            string nre = string.Empty;
            string xmlMwCancellation = string.Empty;
            string xmlExternalCancellation = string.Empty;
            string notifyMessage = string.Empty;
            string internalMessage = string.Empty;
            string xmlInternalResponse = string.Empty;


            #region recupero nre
            if (genesisType == GenesisTypes.MW)
            {
                nre = QueueUtils.GetParametro(queue_parameters, "Nre");
            }
            else
            {
                nre = QueueUtils.GetParametro(queue_parameters, "IupPreassegnato");
            }

            try
            {
                // Without an NRE the nre node of the cancellation XML would be empty, so the
                // cancellation aborts before any XML is built.
                if (string.IsNullOrEmpty(nre))
                {
                    internalMessage = "Fallito recupero dati per cancellazione dematerializzata (NRE non trovato)";
                    logger.Warn(internalMessage);
                    DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "fallita cancellazione impegnativa dematerializzata", internalMessage);
                    return;
                }
            }
            catch (Exception e)
            {
                internalMessage = "Fallito recupero dati per cancellazione dematerializzata (" + e.Message + ")";
                logger.Error(internalMessage, e);
                DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "fallita cancellazione impegnativa dematerializzata", internalMessage);
                return;
            }
            #endregion

            #region genero stringa xml impegnativa cancellazione
            try
            {
                // Built from DataExt and the current user rather than fetched; a copy goes to a
                // debug log file.
                xmlMwCancellation = GetXmlMwCancellation(genesisType, out notifyMessage, out internalMessage);
                ManagerProxy.getInstance().DebugLogManager.LogFile(xmlMwCancellation, "norvatec_mw_cancellation_pre.xml", true);
                logger.Debug(xmlMwCancellation);
                if (xmlMwCancellation == string.Empty)
                {
                    internalMessage = !string.IsNullOrEmpty(internalMessage) ? internalMessage : "Fallito recupero dati per cancellazione dematerializzata (xml mw)";
                    logger.Warn(internalMessage);
                    DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "fallita cancellazione impegnativa dematerializzata", internalMessage);
                    return;
                }
            }
            catch (Exception e)
            {
                internalMessage = "Fallito recupero dati per cancellazione dematerializzata (" + e.Message + ")";
                logger.Error(internalMessage, e);
                DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "fallita cancellazione impegnativa dematerializzata", internalMessage);
                return;
            }
            #endregion

            #region trasformo xml impegnativa in xml da inviare al server
            try
            {
                xmlExternalCancellation = GetXmlExternalCancellation(xmlMwCancellation, out notifyMessage, out internalMessage);
                ManagerProxy.getInstance().DebugLogManager.LogFile(xmlExternalCancellation, "norvatec_external_cancellation.xml", true);
                logger.Debug(xmlExternalCancellation);
                if (string.IsNullOrEmpty(xmlExternalCancellation))
                {
                    internalMessage = !string.IsNullOrEmpty(internalMessage) ? internalMessage : "Fallito recupero dati per cancellazione dematerializzata";
                    logger.Warn(internalMessage);
                    DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "fallita cancellazione impegnativa dematerializzata", internalMessage);
                    return;
                }
            }
            catch (Exception e)
            {
                internalMessage = "Fallito recupero dati per cancellazione dematerializzata (" + e.Message + ")";
                logger.Error(internalMessage, e);
                DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "fallita cancellazione impegnativa dematerializzata", internalMessage);
                return;
            }
            #endregion

            #region invio messaggio al server
            try
            {
                serverResponseStatusType = SendDematCancellation(xmlExternalCancellation, genesisType, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }
            catch(DematException ex)
            {
                internalMessage = "Fallito invio cancellazione dematerializzata (" + ex.Message + ")";
                logger.Error(internalMessage, ex);
                DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "Fallita cancellazione impegnativa dematerializzata\r\n" + ex.NotifyMessage, internalMessage);
                return;
            }
            catch (Exception e)
            {
                internalMessage = "Fallito invio cancellazione dematerializzata (" + e.Message + ")";
                logger.Error(internalMessage, e);
                DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "fallita cancellazione impegnativa dematerializzata", internalMessage);
                return;
            }
            #endregion

            #region processo esito cancellazione dal server
            try
            {
                switch (serverResponseStatusType)
                {
                    case ServerResponseStatusTypes.SUCCESFULLY_RESPONSE:
                        SendDematCancellation_Ok(genesisType, xmlMwCancellation, notifyMessage, internalMessage, xmlInternalResponse);
                        break;
                    case ServerResponseStatusTypes.SUCCESFULLY_WITH_WARNING_RESPONSE:
                        SendDematCancellation_WarningError(xmlMwCancellation, notifyMessage, internalMessage, xmlInternalResponse);
                        break;
                    // NO_INTERNET_ERROR shares the rejection handler. Server-out and timeout each
                    // have their own 'retry later' text.
                    case ServerResponseStatusTypes.NO_INTERNET_ERROR:
                    case ServerResponseStatusTypes.REJECTED_RESPONSE:
                        SendDematCancellation_RejectedError(xmlMwCancellation, notifyMessage, internalMessage);
                        break;
                    case ServerResponseStatusTypes.SERVER_OUT_ERROR:
                        SendDematCancellation_ServerError(xmlMwCancellation, notifyMessage, internalMessage);
                        break;
                    case ServerResponseStatusTypes.TIMEOUT_ERROR:
                        SendDematCancellation_TimeoutError(xmlMwCancellation, notifyMessage, internalMessage);
                        break;
                }
            }
            catch (Exception e)
            {
                // An exception while handling the response aborts the cancellation, even though
                // the server may already have accepted it.
                internalMessage = "Fallita gestione esito cancellazione dematerializzata (" + e.Message + ")";
                logger.Error(internalMessage, e);
                DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "fallita cancellazione impegnativa dematerializzata", internalMessage);
            }
            #endregion
        }

        #region metodi privati di supporto (utili solo alla classe DEMAT_BASE)

        #region send demat prescription

        /// <summary>
        /// Shared by the success and warning handlers. It reads the server's internal response,
        /// encoded in the same parameter format as DataExt, and takes its print stream or builds a
        /// reminder with DoMemoStream when there is none. It wraps the stream as printStream XML,
        /// stores NRE, authentication code and buffer on the row, and updates the database. On any
        /// exception it dispatches its own warning and returns false, so callers show nothing more.
        /// </summary>
        private bool SendDematPrescription_Ok_core(string xmlMwPrescription, string xmlInternalResponse)
        {
            Dictionary<string, Beans.Commons.QueueParameter> internalResponseParms = new Dictionary<string, Beans.Commons.QueueParameter>();
            string NRE;
            string authenticationCode;
            string doctorName = string.Empty;
            string doctorSurname = string.Empty;
            string printStream = string.Empty;
            string progrPrescrList = string.Empty;
            string codProdPrestList = string.Empty;
            string tipoAmbulatorioList = string.Empty;
            string regionalInformation = string.Empty;
            try
            {
                # region recupero informazioni dalla risposta del server

                internalResponseParms = QueueUtils.DecodeParameters(xmlInternalResponse);
                NRE = QueueUtils.GetParametro(internalResponseParms, "Nre");
                authenticationCode = QueueUtils.GetParametro(internalResponseParms, "AuthenticationCode");
                doctorName = QueueUtils.GetParametro(internalResponseParms, "DoctorName");
                doctorSurname = QueueUtils.GetParametro(internalResponseParms, "DoctorSurname");
                progrPrescrList = QueueUtils.GetParametro(internalResponseParms, "ProgrPrescrList");
                codProdPrestList = QueueUtils.GetParametro(internalResponseParms, "CodProdPrestList");
                tipoAmbulatorioList = QueueUtils.GetParametro(internalResponseParms, "TipoAmbulatorioList");
                regionalInformation = QueueUtils.GetParametro(internalResponseParms, "RegionalInformation");

                string veneto_bollino_ecofarmacie = QueueUtils.GetParametro(QueueUtils.DecodeParameters(prescriptionRow.DataExt), "VenetoBollinoEcofarmacie");

                #endregion

                # region recupero visualizzazione del "promemoria"/"codice di autenticazione"

                // A print stream supplied by the server takes priority over a reminder built
                // locally.
                printStream = QueueUtils.GetParametro(internalResponseParms, "PrintStream");

                if (string.IsNullOrEmpty(printStream))
                {
                    // DoMemoStream splits the NRE after five characters, so an NRE shorter than
                    // five throws and ends in the warning below.
                    printStream = DoMemoStream(xmlMwPrescription, authenticationCode, NRE, doctorSurname, doctorName, progrPrescrList, codProdPrestList, tipoAmbulatorioList, regionalInformation);
                }
                #endregion

                // Normalises the stream to '<printStream><type/><value/></printStream>' form
                // before storing it as the print buffer.
                string printStreamType = GetXmlPrintStream(printStream);

                #region Salva i risultati

                // Versions 2.1 and 2.2 are the ones
                // ProcessPrescriptionReponseDialogManagerOnSuccess sets for printed choices.
                // Unless the row is already ANNULLATA_STAMPATA_INVIATA it becomes
                // ANNULLATA_ALTRO_METODO, and 2.1 also shows the authentication code.
                if (prescriptionRow.DataSetVersion == "2.1" || prescriptionRow.DataSetVersion == "2.2")
                {
                    if (prescriptionRow.Status != Elvetia.NORVATEC.Model.PrescriptionStatus.ANNULLATA_STAMPATA_INVIATA)
                    {
                        prescriptionRow.Status = Elvetia.NORVATEC.Model.PrescriptionStatus.ANNULLATA_ALTRO_METODO;
                        if (prescriptionRow.DataSetVersion == "2.1")
                        {
                            DEMAT_utility.ShowAuthenticationCode(authenticationCode);
                        }
                    }
                }
                // Iup receives the server's authentication code, not the preassigned IUP.
                prescriptionRow.Nre = NRE;
                prescriptionRow.Iup = authenticationCode;
                prescriptionRow.PrintBuffer = printStreamType;

                // Needs intestatario's fiscal code and the raw internal response; failures here
                // fall into the warning below after the row fields were already set.
                DEMAT_utility.UpdateDbMwForDematPrescription(prescriptionRow.DataExt, projectId, prescriptionRow.DataSetVersion, intestatario.CodiceFiscale, xmlInternalResponse, millewin);
                #endregion

                return true;
            }
            catch (Exception e)
            {
                logger.Error(e);
                DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "PRESCRIZIONE INVIATA CON SUCCESSO.\r\nIMPOSSIBILE VISUALIZZARE IL PROMEMORIA/CODICE DI AUTENTICAZIONE.\r\n\r\n" + MSG_HELP_DESK, "fallita process response: prescrizione inviata ma promemoria non visualizzabile: " + e.Message);
                return false;
            }
        }


        /// <summary>
        /// Shows SendDematPrescriptionOkMessage only when the core stored everything; when the core
        /// fails, its own warning has already been dispatched.
        /// </summary>
        private void SendDematPrescription_Ok(string xmlMwPrescription, string notifyMessage, string internalMessage, string xmlInternalResponse)
        {
            try
            {
                if (SendDematPrescription_Ok_core(xmlMwPrescription, xmlInternalResponse))
                {
                    DEMAT_utility.DoNotify(NotifyType.Notification, this.SendDematPrescriptionOkMessage);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "PRESCRIZIONE INVIATA CON SUCCESSO.\r\nIMPOSSIBILE VISUALIZZARE IL PROMEMORIA/CODICE DI AUTENTICAZIONE.\r\n\r\n" + MSG_HELP_DESK, "fallita process response: prescrizione inviata ma promemoria non visualizzabile: " + e.Message);
            }
        }

        /// <summary>
        /// Same core, then a warning dispatch with the server notice, for example 'Prescrizione
        /// accettata con avvisi: \r\n&lt;notice&gt;'; with no notice the bare text is used.
        /// </summary>
        private void SendDematPrescription_WarningError(string xmlMwPrescription, string notifyMessage, string internalMessage, string xmlInternalResponse)
        {
            string swNotifyMessage = string.Empty;
            try
            {
                if (SendDematPrescription_Ok_core(xmlMwPrescription, xmlInternalResponse))
                {
                    if (!string.IsNullOrEmpty(notifyMessage))
                    {
                        swNotifyMessage = ": \r\n" + notifyMessage;
                    }
                    DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "Prescrizione accettata con avvisi" + swNotifyMessage, "Prescrizione accettata con warning" + swNotifyMessage);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "PRESCRIZIONE INVIATA CON SUCCESSO.\r\nIMPOSSIBILE VISUALIZZARE IL PROMEMORIA/CODICE DI AUTENTICAZIONE.\r\n\r\n" + MSG_HELP_DESK, "fallita process response: prescrizione inviata ma promemoria non visualizzabile: " + e.Message);
            }
        }

        /// <summary>
        /// On a timeout where the project requires it, first issues DoDematCancellation with
        /// genesis DEMAT_TIMEOUT_ERROR, which reads the NRE from IupPreassegnato; projects without
        /// a preassigned IUP only log an error. Then the dialog or suspension logic runs for every
        /// failure status.
        /// </summary>
        private void SendDematPrescription_Failure(ServerResponseStatusTypes serverResponseStatusType, string xmlMwPrescription, string notifyMessage, string internalMessage)
        {
            if (serverResponseStatusType.Equals(ServerResponseStatusTypes.TIMEOUT_ERROR) && IsCancellationRequiredOnPrescriptionTimeout())
            {
                if (IsIupRequiredForDemat())
                {
                    DoDematCancellation(GenesisTypes.DEMAT_TIMEOUT_ERROR);
                }
                else
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Cancellazione su TimeoutError non fattibile perchè iup non preassegnato in questo progetto!", LogLevel.ERROR);
                    logger.Error("Cancellazione su TimeoutError non fattibile perchè iup non preassegnato in questo progetto!");
                }
            }

            ProcessPrescriptionReponseDialogManagerOnFailure(serverResponseStatusType, MethodInfo.GetCurrentMethod().Name, xmlMwPrescription, notifyMessage, internalMessage);   // qui gestisco il dialogo con l'utente

        }

        /// <summary>
        /// A server request for red is handled like a rejection, so print-only rules for rejected
        /// rows apply in DoRedPrescription.
        /// </summary>
        private void SendDematPrescription_Ok_Do_Red(string xmlMwPrescription, string notifyMessage, string internalMessage)
        {
            DoRedPrescription(GenesisTypes.DEMAT_REJECTION_ERROR, notifyMessage, "dematerializzata trasformata in rossa su richiesta del server.");
        }

        #endregion

        #region send demay cancellation


        /// <summary>
        /// Marks the row cancelled (ANNULLATA_ALTRO_METODO, printed, success note). For projects
        /// with a secondary delete it stores the secondary cancellation XML in DataExt under
        /// rowData. On exception it dispatches its own warning and returns false.
        /// </summary>
        private bool SendDematCancellation_Ok_core(string xmlMwCancellation, string xmlInternalResponse)
        {
            try
            {
                // salvo in tabella impegnativa millewin
                prescriptionRow.Status = Elvetia.NORVATEC.Model.PrescriptionStatus.ANNULLATA_ALTRO_METODO;
                prescriptionRow.Printed = true;
                // stampo indicazione cancellazione avvenuta con successo nel comando stampa
                prescriptionRow.Note = "CANCELLATA CON SUCCESSO";
                MarkPrescriptionAsDeleted();

                if (IsSecondaryProjectEnabledForDelete())
                {
                    Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
                    string id_impegnativa = QueueUtils.GetParametro(queue_parameters, "IdImpegnativaMw");
                    string id_paziente = QueueUtils.GetParametro(queue_parameters, "IdAssistitoMw");
                    string xml_string = GetXmlExternalForSecondaryCancellation(id_paziente, id_impegnativa, prescriptionRow.DataExt);
                    QueueUtils.AddParameter(queue_parameters, "rowData", xml_string);
                    prescriptionRow.DataExt = QueueUtils.EncodeParameters(queue_parameters);
                }

                return true;
            }
            catch (Exception e)
            {
                DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "ANNULLAMENTO INVIATO CON SUCCESSO.\r\nPROBLEMI NELLA GESTIONE DEL NORVATEC.DB3.\r\n\r\n" + MSG_HELP_DESK, "fallita process response: prescrizione cancellata ma problemi nella gestione del norvatec.db3: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Notifies success only when the core succeeded and the cancellation was not triggered by
        /// a timeout, since the user then sees the failure dialog for the send instead.
        /// </summary>
        private void SendDematCancellation_Ok(GenesisTypes genesisType, string xmlMwCancellation, string notifyMessage, string internalMessage, string xmlInternalResponse)
        {
            try
            {
                if (SendDematCancellation_Ok_core(xmlMwCancellation, xmlInternalResponse))
                {
                    if (genesisType != GenesisTypes.DEMAT_TIMEOUT_ERROR)   // Se la cancellazione arriva da un timeout error NON devo mostrare il messaggio
                    {
                        // A TipoDematPrescrizioneErogata value starting with '2.' adds
                        // 'dematerializzata' to the text, and the row's Iup is appended in
                        // brackets, for example 'Prescrizione dematerializzata cancellata con
                        // successo (X)'.
                        string dematType = QueueUtils.GetParametro(QueueUtils.DecodeParameters(prescriptionRow.DataExt), "TipoDematPrescrizioneErogata");
                        string swMessage = "Prescrizione " + (dematType.StartsWith("2.") ? "dematerializzata " : string.Empty) + "cancellata con successo";
                        swMessage += " (" + prescriptionRow.Iup + ")";
                        DEMAT_utility.DoNotify(NotifyType.Notification, swMessage);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("PROBLEMI NELLA GESTIONE DEL NORVATEC.DB3.", e);
                DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "ANNULLAMENTO INVIATO CON SUCCESSO.\r\nPROBLEMI NELLA GESTIONE DEL NORVATEC.DB3.\r\n\r\n" + MSG_HELP_DESK, "fallita process response: prescrizione cancellata ma problemi nella gestione del norvatec.db3: " + e.Message);
            }
        }

        /// <summary>
        /// Same core as the success handler, then a warning carrying the server notice prefixed by
        /// ': \r\n' when one exists.
        /// </summary>
        private void SendDematCancellation_WarningError(string xmlMwCancellation, string notifyMessage, string internalMessage, string xmlInternalResponse)
        {
            string swNotifyMessage = string.Empty;
            try
            {
                if (SendDematCancellation_Ok_core(xmlMwCancellation, xmlInternalResponse))
                {
                    if (!string.IsNullOrEmpty(notifyMessage))
                    {
                        swNotifyMessage = ": \r\n" + notifyMessage;
                    }
                    DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "Cancellazione accettata con avvisi" + swNotifyMessage, "cancellazione accettata con warning" + swNotifyMessage);
                }
            }
            catch (Exception e)
            {
                logger.Error("PROBLEMI NELLA GESTIONE DEL NORVATEC.DB3.", e);
                DEMAT_utility.WarningDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "ANNULLAMENTO INVIATO CON SUCCESSO.\r\nPROBLEMI NELLA GESTIONE DEL NORVATEC.DB3.\r\n\r\n" + MSG_HELP_DESK, "fallita process response: prescrizione cancellata ma problemi nella gestione del norvatec.db3: " + e.Message);
            }
        }

        /// <summary>
        /// Builds the user text from a fixed line, the notice in brackets when present and a 'retry
        /// later' line, then aborts the cancellation. The internal text reads 'il server non
        /// risponde (timeout error: reason)'.
        /// </summary>
        private void SendDematCancellation_TimeoutError(string xmlMwCancellation, string notifyMessage, string internalMessage)
        {
            notifyMessage = "Fallita cancellazione impegnativa dematerializzata: il server non risponde.\r\n" +
                (notifyMessage != string.Empty ? "(" + notifyMessage + ")\r\n" : string.Empty) +
                "\r\nRiprovare in un secondo momento.";
            internalMessage = internalMessage != string.Empty ? ": " + internalMessage : string.Empty;
            DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, notifyMessage, "il server non risponde (timeout error" + internalMessage + ")");
        }
        /// <summary>
        /// Same layout as the timeout handler with connection-problem wording; the internal text
        /// says 'server out'.
        /// </summary>
        private void SendDematCancellation_ServerError(string xmlMwCancellation, string notifyMessage, string internalMessage)
        {
            notifyMessage = "Fallita cancellazione impegnativa dematerializzata: problemi di connessione al server.\r\n" +
                (notifyMessage != string.Empty ? "(" + notifyMessage + ")\r\n" : string.Empty) +
                "\r\nRiprovare in un secondo momento.";
            internalMessage = internalMessage != string.Empty ? ": " + internalMessage : string.Empty;
            DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, notifyMessage, "il server non risponde (server out" + internalMessage + ")");
        }

        /// <summary>
        /// The user text adds the server notice in brackets when present, and the internal reason
        /// is appended after ': '.
        /// </summary>
        private void SendDematCancellation_RejectedError(string xmlMwCancellation, string notifyMessage, string internalMessage)
        {
            notifyMessage = "Cancellazione dematerializzata rifiutata dal server\r\n" + (notifyMessage != string.Empty ? "(" + notifyMessage + ")" : string.Empty);
            internalMessage = internalMessage != string.Empty ? ": " + internalMessage : string.Empty;
            DEMAT_utility.AbortCancellation(prescriptionRow, MethodInfo.GetCurrentMethod().Name, notifyMessage, "cancellazione rifiutata dal server" + internalMessage);
        }
        #endregion

        /// <summary>
        /// Maps a failure status to a red genesis, a panel type and message parts. Server-out and
        /// timeout use the project's connection-error panel. Rejection uses the third panel and
        /// asks the project for a reason to force. NO_INTERNET_ERROR counts as a rejection with the
        /// sixth or fifth panel. Queued mode suspends the row with these parts; otherwise a dialog
        /// chooses between retrying DoDematPrescription, going red, or cancelling the row. Other
        /// statuses keep genesis UNDEFINED and the DEFAULT panel.
        /// </summary>
        protected void ProcessPrescriptionReponseDialogManagerOnFailure(ServerResponseStatusTypes serverResponseStatusType, string functionName, string xmlMwPrescription, string notifyMessage, string internalMessage)
        {
            string userNotifyMessage = string.Empty; // messsaggio finale da mostrare all'utente
            #region arricchimento string per visualizzazione notifyMessage
            // The connection text embeds internalMessage and the rejection text embeds
            // notifyMessage. Either is used only when the user forces red in dialog mode.
            string notifyMessage_connection_error = "problemi di connettività (" + internalMessage + ") -> dematerializzata trasformata in rossa dal medico";
            string notifyMessage_rejection_error = "dematerializzata scartata dal server (" + notifyMessage + ") e trasformata in rossa dal medico";
            #endregion
            #region init variabili
            string message1 = string.Empty;
            // Aliases for readability: message1 takes the internal text for connectivity failures
            // and the server notice for rejections.
            string notifyMessage200 = internalMessage;
            string notifyMessage201 = notifyMessage;
            string notifyMessage300 = string.Empty;
            #endregion
            DEMAT_utility.AsyncQueueManagementChoiceTypes chooseType = DEMAT_utility.AsyncQueueManagementChoiceTypes.DEFAULT;
            GenesisTypes redPrescriptionGenesisType = GenesisTypes.UNDEFINED;
            if (serverResponseStatusType.Equals(ServerResponseStatusTypes.SERVER_OUT_ERROR) || serverResponseStatusType.Equals(ServerResponseStatusTypes.TIMEOUT_ERROR))
            {
                // Connectivity failures also show the server notice at once as a warning, when
                // there is one.
                if (!string.IsNullOrEmpty(notifyMessage))
                {
                    DEMAT_utility.DoNotify(NotifyType.Warning, notifyMessage);
                }
                redPrescriptionGenesisType = GenesisTypes.DEMAT_CONNECTION_ERROR;
                chooseType = projectChooseTypesOnConnectionError;
                userNotifyMessage = notifyMessage_connection_error;
                message1 = notifyMessage200;
            }
            else if (serverResponseStatusType.Equals(ServerResponseStatusTypes.REJECTED_RESPONSE))
            {
                redPrescriptionGenesisType = GenesisTypes.DEMAT_REJECTION_ERROR;
                chooseType = DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_THIRD_PANEL;
                userNotifyMessage = notifyMessage_rejection_error;
                message1 = notifyMessage201;
                notifyMessage300 = this.GetReasonToForcePrescription(xmlMwPrescription);
            }
            else if (serverResponseStatusType.Equals(ServerResponseStatusTypes.NO_INTERNET_ERROR))
            {
                redPrescriptionGenesisType = GenesisTypes.DEMAT_REJECTION_ERROR;
                if (IsRejectedDematPrescriptionToBePrintButNotToBeSend())
                {
                    chooseType = DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_SIXTH_PANEL;
                }
                else
                {
                    chooseType = DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_FIFTH_PANEL;
                }
                userNotifyMessage = notifyMessage_rejection_error;
                message1 = notifyMessage201;
                
            }
            string message2 = GetMessageOnProcessPrescriptionResponse(chooseType, xmlMwPrescription, notifyMessage);

            DEMAT_utility.DialogManagerActionTypes rc = DEMAT_utility.DialogManagerActionTypes.UNDEFINED;
            if (asyncNorvatecQueueManagment)
            {
                // The genesis is passed as its enum name, the form Main parses with Enum.Parse
                // when it reads SuspensionGenesisType.
                DEMAT_utility.SuspendPrescription(prescriptionRow, chooseType, redPrescriptionGenesisType.ToString(), message1, message2, notifyMessage300);
            }
            else
            {
                rc = DEMAT_utility.DialogManagerOnProcessPrescriptionResponse(chooseType, message2, glb_params, projectId, "");
                if (rc == DEMAT_utility.DialogManagerActionTypes.RETRY)
                {
                    // RETRY reruns the whole demat chain on the same row. Each further failure
                    // comes back here, so retries repeat for as long as the user keeps choosing
                    // them.
                    DoDematPrescription();    // richiamo ricorsivo
                }
                else if (rc == DEMAT_utility.DialogManagerActionTypes.FORCE_RED)
                {
                    DoRedPrescription(redPrescriptionGenesisType, string.Empty, userNotifyMessage);
                }
                else
                {
                    // Any other dialog result, including UNDEFINED, deletes the row as cancelled
                    // by the user and updates the database for the aborted prescription.
                    DEMAT_utility.DeleteDispatch(prescriptionRow, functionName, "prescrizione annullata dall'utente", "prescrizione annullata dall'utente (" + internalMessage + ")");
                    DEMAT_utility.UpdateDbMwForAbortPrescription(prescriptionRow.DataExt, millewin);
                }
            }
        }


        /// <summary>
        /// Lets the user choose how a successful dematerialization is printed. The chosen action
        /// becomes the dataset version that SendDematPrescription_Ok_core later reads: 2.0, 2.1 or
        /// 2.2. In queued mode the row is suspended and DEMAT_AND_PRINT_2 is assumed, giving 2.2.
        /// Any other result leaves the version unchanged.
        /// </summary>
        protected void ProcessPrescriptionReponseDialogManagerOnSuccess(DEMAT_utility.AsyncQueueManagementChoiceTypes asyncQueueManagementChoiceType, string xmlMwPrescription)
        {
            // compongo data struct
            string dataStruct = GetMessageOnProcessPrescriptionResponse(asyncQueueManagementChoiceType, xmlMwPrescription, string.Empty);

            DEMAT_utility.DialogManagerActionTypes rc = DEMAT_utility.DialogManagerActionTypes.UNDEFINED;
            if (asyncNorvatecQueueManagment)
            {
                DEMAT_utility.SuspendPrescription(prescriptionRow, asyncQueueManagementChoiceType, string.Empty, string.Empty, dataStruct, GetReasonToForcePrescription(xmlMwPrescription));
                rc = DEMAT_utility.DialogManagerActionTypes.DEMAT_AND_PRINT_2;
            }
            else
            {
                rc = DEMAT_utility.DialogManagerOnProcessPrescriptionResponse(asyncQueueManagementChoiceType, dataStruct, glb_params, projectId, "");
            }
            if (rc == DEMAT_utility.DialogManagerActionTypes.DEMAT_IN_BACKGROUND)
            {
                prescriptionRow.DataSetVersion = "2.0"; // stampa bianca
            }
            else if (rc == DEMAT_utility.DialogManagerActionTypes.DEMAT_AND_PRINT)
            {
                prescriptionRow.DataSetVersion = "2.1"; // stampa rossa
            }
            else if (rc == DEMAT_utility.DialogManagerActionTypes.DEMAT_AND_PRINT_2)
            {
                prescriptionRow.DataSetVersion = "2.2"; // stampa bianca
            }
        }


        /// <summary>
        /// Builds three texts and returns one by panel. The first, second, warning and no-internet
        /// panels get the 'not reachable' text; the third, fifth and sixth get the rejection text;
        /// the fourth and seventh get the success text. Any other panel is logged and yields an
        /// empty string. Names joined by '|' become bullet lines, for example 'A|B' gives ' - A\r\n
        /// - B'.
        /// </summary>
        private string GetMessageOnProcessPrescriptionResponse(DEMAT_utility.AsyncQueueManagementChoiceTypes chooseType, string xmlMwPrescription, string notifyMessage)
        {
            string patientFullName = GetPatientFullNameFromXmlMwPrescription(xmlMwPrescription);
            string prescriptionList = GetPrescriptionListFromXmlMwPrescription(xmlMwPrescription);
            // The word 'timeout' anywhere in the notice, in any case, selects the timeout wording.
            // notifyMessage must not be null here.
            string errorMessage1 = "Il Servizio di Accoglienza " + TipoServizioAccoglienza +
            (notifyMessage.ToLower().Contains("timeout") ? " non è raggiungibile per Timeout. " : " non è al momento raggiungibile. ") +
            "\r\nL'impegnativa, relativa all'assistito " + patientFullName + ", contenente:\r\n\r\n - " + prescriptionList.Replace("|", "\r\n - ") + "\r\n\r\nnon è stata inviata.\r\n";

            string errorMessage2 = "Il Servizio di Accoglienza Regionale/Centrale ha rifiutato l'impegnativa, relativa all'assistito " + patientFullName + " contenente:\r\n\r\n - " +
                prescriptionList.Replace("|", "\r\n - ") + "\r\n\r\n" + (notifyMessage != string.Empty ? "(" + notifyMessage + ")\r\n" : string.Empty);
            string okMessage = "L'impegnativa relativa all'assistito " + patientFullName + " contenente:\r\n\r\n - " + prescriptionList.Replace("|", "\r\n - ") + "\r\n\r\né stata dematerializzata con successo.\r\n";

            if (chooseType == DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_FIRST_PANEL)
            {
                return errorMessage1;
            }
            if (chooseType == DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_SECOND_PANEL)
            {
                return errorMessage1;
            }
            if (chooseType == DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_WARNING_PANEL)
            {
                return errorMessage1;
            }
            if (chooseType == DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_NO_INTERNET_PANEL)
            {
                return errorMessage1;
            }
            if (chooseType == DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_THIRD_PANEL)
            {
                return errorMessage2;
            }
            if (chooseType == DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_FIFTH_PANEL)
            {
                return errorMessage2;
            }
            if (chooseType == DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_SIXTH_PANEL)
            {
                return errorMessage2;
            }
            if (chooseType == DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_FOURTH_PANEL)
            {
                return okMessage;
            }
            if (chooseType == DEMAT_utility.AsyncQueueManagementChoiceTypes.CHOICE_TYPE_SEVENTH_PANEL)
            {
                return okMessage;
            }
            logger.Debug("chooseType di tipo non gestito (" + chooseType.ToString() + ")");
            ManagerProxy.getInstance().DebugMessageManager.MsgDbg("chooseType di tipo non gestito (" + chooseType.ToString() + ")", LogLevel.ERROR);
            return string.Empty;
        }

        /// <summary>
        /// Returns the cached xmlMwPrescriptionPre when set; otherwise fetches the prescription XML
        /// for the patient and prescription ids in DataExt. It returns empty after dispatching the
        /// row itself: abort when ids are missing, delete when the prescription is gone (empty XML
        /// or empty id_paziente_mw). Other failures are logged and rethrown with a prefix naming
        /// the step.
        /// </summary>
        protected string GetXmlMwPrescriptionPre()
        {
            Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
            string id_paziente = QueueUtils.GetParametro(queue_parameters, "IdAssistitoMw");
            string id_prescrizione = QueueUtils.GetParametro(queue_parameters, "IdImpegnativaMw");
            string xmlMwPrescription = string.Empty;
            if (!string.IsNullOrEmpty(xmlMwPrescriptionPre))
            {
                return xmlMwPrescriptionPre;
            }
            #region verifico l'esistenza dei parametri di richiamo per recupero xml di prescrizione da MW
            try
            {
                if (string.IsNullOrEmpty(id_paziente) || string.IsNullOrEmpty(id_prescrizione))
                {
                    // Names which id is missing: both, only the patient id, or only the
                    // prescription id.
                    string param1 = (string.IsNullOrEmpty(id_paziente) ? (string.IsNullOrEmpty(id_prescrizione) ? "IdAssistitoMw e IdImpegnativaMw assenti" : "IdAssistitoMw assente") : "IdImpegnativaMw assente");
                    DEMAT_utility.AbortDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "problemi nel recupero dati dematerializzata", "problemi nel recupero dati dematerializzata: " + param1 + " in Parameters");
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                logger.Error("fallita verify required data: " + e.Message, e);
                throw new Exception("fallita verify required data: " + e.Message);
            }
            #endregion

            #region recupero xml da mw
            try
            {
                string b64 = QueueUtils.GetParametro(queue_parameters, "PublImpegnativaMirapico");
                // When the row carries a Base64 Mirapico publication, that publication is used in
                // place of the Millewin one and a copy is written to temp\norvatec_message_in, named
                // after the prescription id.
                if (string.IsNullOrEmpty(b64))
                {
                    // Uses firmatario's IdEsa, so firmatario must already be set, as Main does
                    // before any send.
                    xmlMwPrescription = millewin.GeneraPublImpegnativaStringLight(id_paziente, id_prescrizione, firmatario.IdMw.IdEsa);
                }
                else
                {
                    xmlMwPrescription = Encoding.UTF8.GetString(Convert.FromBase64String(b64));
                    // The target folder must exist under Application.StartupPath; otherwise
                    // WriteAllText throws and the catch below rethrows with the 'get prescription'
                    // prefix.
                    File.WriteAllText(Path.Combine(Path.Combine(Application.StartupPath, @"temp\norvatec_message_in"), prescriptionRow.PrescriptionId + ".xml"), xmlMwPrescription);
                }

                ManagerProxy.getInstance().DebugLogManager.LogFile(xmlMwPrescription, "norvatec_mw_prescription_pre.xml", true);

                if (xmlMwPrescription == string.Empty)
                {
                    DEMAT_utility.DeleteDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "invio fallito: la prescrizione risulta già cancellata nel db", "problemi nel recupero dati impegnativa (prescrizione già cancellata nel db): xml vuoto");
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                logger.Error("fallita get prescription da mw: " + e.Message, e);
                throw new Exception("fallita get prescription da mw: " + e.Message);
            }
            #endregion

            #region verifico la presenza dell'id_paziente (se non c'è allora la prescrizione risulta già cancellata nel db)
            try
            {
                // Looks for id_paziente_mw under the document element's patient list; an empty
                // value is treated as a prescription already deleted.
                if (Tools.GetValue(xmlMwPrescription, Tools.DocumentElement(xmlMwPrescription) + "/Elenco_pazienti/PAZIENTE/id_paziente_mw") == string.Empty)
                {
                    DEMAT_utility.DeleteDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "invio fallito: la prescrizione risulta già cancellata nel db", "problemi nel recupero dati impegnativa (prescrizione già cancellata nel db): idAssistito vuoto");
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                logger.Error("fallita verify prescription: " + e.Message, e);
                throw new Exception("fallita verify prescription: " + e.Message);
            }
            #endregion

            return xmlMwPrescription;
        }


        /// <summary>
        /// Produces the modified XML. DaoTools.GetMwPrescriptionPost builds it from the fetched
        /// XML, the DataExt parameters and the three doctors. demat_iup is then set to the given
        /// value, an IUP or an NRE, and the owner's Addon is set when AddonTitolarePaziente is
        /// present. Missing doctors are only reported to the debug channel. Any failure is logged
        /// and rethrown with a prefix.
        /// </summary>
        public string ModifyMwPrescription(string xmlMwPrescriptionPre, string iupForDematPrescription)
        {
            string xmlMwPrescriptionPost = string.Empty;
            Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
            try
            {
                XmlDocument publiXml = new XmlDocument();
                publiXml.LoadXml(xmlMwPrescriptionPre);
                // The root name is captured before the document is rebuilt and serves as the XPath
                // prefix for the two values set below.
                string prePrescription = publiXml.DocumentElement.Name;

                if (titolare == null)
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("titolare paziente non definito", LogLevel.ERROR);
                }
                if (firmatario == null)
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("firmatario invio non definito", LogLevel.ERROR);
                }
                if (intestatario == null)
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("intestatario invio non definito", LogLevel.ERROR);
                }

                publiXml = DaoTools.GetMwPrescriptionPost(xmlMwPrescriptionPre, queue_parameters, titolare, firmatario, intestatario);

                publiXml = Tools.SetValue(publiXml, prePrescription + "/Elenco_impegnative/IMPEGNATIVA/demat_iup", iupForDematPrescription);

                // Inserisco nel post messaggio indirizzo del medico titolare del paziente
                string addonTitolarePaziente = QueueUtils.GetParametro(queue_parameters, "AddonTitolarePaziente");
                if (!string.IsNullOrEmpty(addonTitolarePaziente))
                {
                    publiXml = Tools.SetValue(publiXml, prePrescription + "/Intestazione/MEDICO_TITOLARE/MMG/Addon", addonTitolarePaziente);
                }

                xmlMwPrescriptionPost = publiXml.InnerXml;
                ManagerProxy.getInstance().DebugLogManager.LogFile(xmlMwPrescriptionPost, "norvatec_mw_prescription_post.xml", true);
                logger.Debug(xmlMwPrescriptionPost);
            }
            catch (Exception e)
            {
                logger.Error("fallita modify xml mw prescription: " + e.Message, e);
                throw new Exception("fallita modify xml mw prescription: " + e.Message);
            }

            return xmlMwPrescriptionPost;
        }


        /// <summary>
        /// Runs the fetch, modify and transform steps of the demat chain for a red row, with the
        /// NRE in place of the IUP, and returns the external XML. Each failing step aborts the row
        /// and returns empty, which DoRedPrescription treats as 'no audit XML'.
        /// </summary>
        private string GetDematXmlForAsyncRedPrescription(string NRE)
        {
            string notifyMessage;
            string internalMessage;
            string xmlMwPrescriptionPre = string.Empty;
            string xmlMwPrescriptionPost = string.Empty;
            string xmlExternalPrescription = string.Empty;
            #region get xml da mw per ricetta rossa c.m.
            try
            {
                xmlMwPrescriptionPre = GetXmlMwPrescriptionPre();
                if (xmlMwPrescriptionPre == string.Empty)
                {
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                DEMAT_utility.AbortDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "problemi nel recupero dati ricetta rossa", "problemi nel recupero dati per ricetta rossa ex demat: " + e.Message);
                logger.Error("problemi nel recupero dati ricetta rossa", e);
                return string.Empty;
            }
            #endregion

            #region modify prescription per ricetta rossa ex demat
            try
            {
                xmlMwPrescriptionPost = ModifyMwPrescription(xmlMwPrescriptionPre, NRE);
            }
            catch (Exception e)
            {
                DEMAT_utility.AbortDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "problemi nel recupero dati ricetta rossa", "problemi nel recupero dati per ricetta rossa ex demat: " + e.Message);
                logger.Error("problemi nel recupero dati ricetta rossa", e);
                return string.Empty;
            }
            #endregion

            #region conversione file xml da mw a regionale "external" per ricetta rossa ex demat
            try
            {
                xmlExternalPrescription = GetXmlExternalPrescription(xmlMwPrescriptionPost, out notifyMessage, out internalMessage);
            }
            catch(Exception e)
            {
                logger.Error("problemi nel recupero dati ricetta rossa", e);
                DEMAT_utility.AbortDispatch(prescriptionRow, MethodInfo.GetCurrentMethod().Name, "problemi nel recupero dati ricetta rossa", "problemi nel recupero dati per ricetta rossa ex demat: " + e.Message);
                return string.Empty;
            }
            #endregion

            return xmlExternalPrescription;
        }

        /// <summary>
        /// Method <code>GetXmlMwCancellation</code> returns a formatted XML document that describes 
        /// the cancellation message of the current prescription
        /// </summary>
        /// <param name="genesisType"></param>
        /// <returns>
        /// a formatted XML document for cancellation message of 
        /// the current prescription
        /// </returns>
        private string GetXmlMwCancellation(GenesisTypes genesisType, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string professionista_iniziale_funz = string.Empty, professionista_iniziale_desc = string.Empty;

            string nre = string.Empty;
            string codiceFiscaleAssistito = string.Empty;
            Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
            string id_impegnativa = QueueUtils.GetParametro(queue_parameters, "IdImpegnativaMw");
            // The patient's fiscal code is taken from CfAssistitoMw, then from
            // CodiceFiscalePaziente, and finally from the patient record further down.
            codiceFiscaleAssistito = QueueUtils.GetParametro(queue_parameters, "CfAssistitoMw");
            if(string.IsNullOrEmpty(codiceFiscaleAssistito))
            {
                codiceFiscaleAssistito = QueueUtils.GetParametro(queue_parameters, "CodiceFiscalePaziente");
            }

            // For MW the three doctors are reloaded from DataExt. For a timeout cancellation the
            // ones set earlier by Main are reused and only the NRE source changes.
            if (genesisType == GenesisTypes.MW)
            {
                nre = QueueUtils.GetParametro(queue_parameters, "Nre");

                // Ricavo professionista per campo Firmatario
                IdMwUser idFirmatario = IdMwUser.GetIdMw(QueueUtils.GetParametro(queue_parameters, "IdFirmatarioPrescrizioneMw"));
                firmatario = DaoTools.GetProfessionistaFromParamsByIdMw(glb_params, millewin, idFirmatario);

                // Ricavo professionista per campo Intestatario
                string CfIntestatario = QueueUtils.GetParametro(queue_parameters, "CodiceFiscaleIntestatarioPrescrizioneMw");
                intestatario = DaoTools.GetProfessionistaFromParamsByCf(glb_params, millewin, CfIntestatario);

                // Ricavo professionista per campo Medico titolare del paziente
                IdMwUser idTitolare = IdMwUser.GetIdMw(QueueUtils.GetParametro(queue_parameters, "IdTitolareAssistitoMw"));
                titolare = DaoTools.GetProfessionistaFromParamsByIdMw(glb_params, millewin, idTitolare);
            }
            else if (genesisType == GenesisTypes.DEMAT_TIMEOUT_ERROR)
            {
                nre = QueueUtils.GetParametro(queue_parameters, "IupPreassegnato");
            }
            // Missing data is only reported to the debug channel; the XML is still built with
            // whatever values are set.
            if (string.IsNullOrEmpty(id_impegnativa) || firmatario==null || intestatario==null || titolare==null)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("impossibile trovere " + (string.IsNullOrEmpty(id_impegnativa) ? "IdImpegnativaMw" : (firmatario==null ? "firmatario" : (intestatario==null ?  "intestatario" : "titolare")) )+ " per cancellazione impegnativa", LogLevel.ERROR);
            }

            // CREO L'XML DI CANCELLAZIONE DA ZERO
            string publ_cancellazione = "Publ_Cancellazione";
            // Built from scratch: a Publ_Cancellazione root, an Intestazione with date and time,
            // and one IMPEGNATIVA with id, nre and genesis_type ('mw', 'demat_timeout_error', or
            // empty for other geneses).
            XmlDocument xmlFormattedPublicationCanc = new XmlDocument();
            XmlNode pre_node = xmlFormattedPublicationCanc.CreateElement(publ_cancellazione);
            xmlFormattedPublicationCanc.AppendChild(pre_node);   //inserisco la root dell'xml


            #region INTESTAZIONE
            XmlNode intest_node = xmlFormattedPublicationCanc.CreateElement("Intestazione");

            // A single DateTime.Now read keeps the date and time nodes consistent with each other.
            DateTime now = DateTime.Now;
            XmlNode data_node = xmlFormattedPublicationCanc.CreateElement("data_cancellazione");
            data_node.InnerText = now.ToString("yyyy-MM-dd");
            intest_node.AppendChild(data_node);

            XmlNode ora_node = xmlFormattedPublicationCanc.CreateElement("ora_cancellazione");
            ora_node.InnerText = now.ToString("HH:mm:ss");
            intest_node.AppendChild(ora_node);
            pre_node.AppendChild(intest_node);
            #endregion

            #region ELENCO_IMPEGNATIVE
            XmlNode impe_node = xmlFormattedPublicationCanc.CreateElement("Elenco_impegnative");
            XmlNode elem_impe_node = xmlFormattedPublicationCanc.CreateElement("IMPEGNATIVA");
            XmlNode idimpe_node = xmlFormattedPublicationCanc.CreateElement("id_impegnativa_mw");
            idimpe_node.InnerText = id_impegnativa;
            elem_impe_node.AppendChild(idimpe_node);
            XmlNode nre_node = xmlFormattedPublicationCanc.CreateElement("nre");
            nre_node.InnerText = nre;
            elem_impe_node.AppendChild(nre_node);
            string genesis_type = string.Empty;
            if (genesisType == GenesisTypes.MW)
            {
                genesis_type = "mw";
            }
            else if (genesisType == GenesisTypes.DEMAT_TIMEOUT_ERROR)
            {
                genesis_type = "demat_timeout_error";
            }
            XmlNode genesisTypeNode = xmlFormattedPublicationCanc.CreateElement("genesis_type");
            genesisTypeNode.InnerText = genesis_type;
            elem_impe_node.AppendChild(genesisTypeNode);
            impe_node.AppendChild(elem_impe_node);

            pre_node.AppendChild(impe_node);
            #endregion

            #region MEDICO_INVIANTE


            // RUOLO MEDICO INVIANTE

            XmlDocument newpublicCancWowAssistInviante = DaoTools.AddSoftwareInvianteToXdMwPrescription(xmlFormattedPublicationCanc);
            // The current user is written as the sending doctor, whoever signed the prescription.
            User mio_medico = (User)millewin.User;

            professionista_iniziale_funz = "MEDICO_INVIANTE";
            professionista_iniziale_desc = "medico che sta eseguendo la cancellazione";
            DaoTools.AddProfessionistaToXdMwPrescription(newpublicCancWowAssistInviante, mio_medico, professionista_iniziale_funz, professionista_iniziale_desc);
            #endregion

            #region MEDICO FIRMATARIO
            User mio_medico_firmatario = firmatario;
            professionista_iniziale_funz = "MEDICO_FIRMATARIO_PRESCRIZIONE";
            professionista_iniziale_desc = "medico che ha firmato la prescrizione";
            DaoTools.AddProfessionistaToXdMwPrescription(newpublicCancWowAssistInviante, mio_medico_firmatario, professionista_iniziale_funz, professionista_iniziale_desc);
            #endregion

            #region INTESTATARIO NRE
            User mio_medico_intestatario = intestatario;
            professionista_iniziale_funz = "MEDICO_INTESTATARIO_PRESCRIZIONE";
            professionista_iniziale_desc = "medico intestatario dell'eventuale NRE della prescrizione";
            DaoTools.AddProfessionistaToXdMwPrescription(newpublicCancWowAssistInviante, mio_medico_intestatario, professionista_iniziale_funz, professionista_iniziale_desc);
            #endregion

            #region TITOLARE PAZIENTE
            User mio_medico_titolare = titolare;
            professionista_iniziale_funz = "MEDICO_TITOLARE_PAZIENTE";
            professionista_iniziale_desc = "medico titolare del paziente";
            DaoTools.AddProfessionistaToXdMwPrescription(newpublicCancWowAssistInviante, mio_medico_titolare, professionista_iniziale_funz, professionista_iniziale_desc);
            #endregion

            #region PAZIENTE
            // inserisco il "CF Assistito" nel tracciato XML
            if (string.IsNullOrEmpty(codiceFiscaleAssistito)) // se non ho CF quest'ultimo prendo il codicefiscalepaziente dell'anagrafica Millewin                
            {
                var anagraficaPaziente = millewin.GetPaziente(prescriptionRow.PatientId);
                if (anagraficaPaziente != null && !string.IsNullOrEmpty(anagraficaPaziente.CodiceFiscale))
                {
                    codiceFiscaleAssistito = anagraficaPaziente.CodiceFiscale;
                }
            }
            // The patient's fiscal code goes under Elenco_pazienti/PAZIENTE/PERSONA and stays
            // empty if no source provided one.
            Tools.SetValue(newpublicCancWowAssistInviante, publ_cancellazione + "/Elenco_pazienti/PAZIENTE/PERSONA/codice_fiscale", codiceFiscaleAssistito);
            #endregion

            return newpublicCancWowAssistInviante.InnerXml;
        }


        /// <summary>
        /// Wraps a raw print stream as
        /// '&lt;printStream&gt;&lt;type/&gt;&lt;value/&gt;&lt;/printStream&gt;'; input already in
        /// that form is returned as is. The type comes from the leading text: '%PDF' and 'JVBER'
        /// give pdf, 'BM6' bmp, '&lt;fo:root' fop, and 'JFIF' anywhere gives jpg. Anything else
        /// leaves the type empty and logs an error. The value is Base64 of the UTF-8 text, except
        /// input starting 'JVBER', which is stored unchanged.
        /// </summary>
        private string GetXmlPrintStream(string printStream)
        {
            if (printStream.StartsWith("<") && Tools.DocumentElement(printStream) == "printStream")
            {
                return printStream;
            }

            XmlDocument xmlPrintStream = new XmlDocument();
            XmlNode rootNode = xmlPrintStream.CreateElement("printStream");
            xmlPrintStream.AppendChild(rootNode);

            XmlNode typeNode = xmlPrintStream.CreateElement("type");
            XmlNode valueNode = xmlPrintStream.CreateElement("value");

            if (printStream.StartsWith("%PDF"))
            {
                typeNode.InnerText = "pdf";
            }
            else if (printStream.StartsWith("JVBER"))
            {
                typeNode.InnerText = "pdf";
            }
            else if (printStream.StartsWith("BM6"))
            {
                typeNode.InnerText = "bmp";
            }
            else if (printStream.StartsWith("<fo:root"))
            {
                typeNode.InnerText = "fop";
            }
            else if (printStream.Contains("JFIF"))
            {
                typeNode.InnerText = "jpg";
            }
            else
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Tipo printStream non gestito", LogLevel.ERROR);
            }

            string serializedPrintStream = string.Empty;
            if (printStream.StartsWith("JVBER"))
            {
                serializedPrintStream = printStream;
            }
            else
            {
                byte[] bytes = Encoding.UTF8.GetBytes(printStream);
                serializedPrintStream = Convert.ToBase64String(bytes, 0, bytes.Length);
            }
            valueNode.InnerText = serializedPrintStream;

            rootNode.AppendChild(typeNode);
            rootNode.AppendChild(valueNode);

            return xmlPrintStream.InnerXml;
        }


        /// <summary>
        /// Stylesheet that turns the post-modification XML into the external form for the reminder.
        /// Projects override it to point at their own resource.
        /// </summary>
        public virtual string GetXslForExternalPrescription()
        {
            return ManagerProxy.getInstance().XsltManager.getResource("MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
        }


        /// <summary>
        /// Receives the row's DataExt from DoMemoStream, so an override can choose the reminder
        /// stylesheet from the row's parameters.
        /// </summary>
        public virtual string GetXslForMemo(string parameters)
        {
            return ManagerProxy.getInstance().XsltManager.getResource("DEMAT_MELSARIX_to_PROMEMORIA.xsl");
        }

        /// <summary>
        /// XPath of the reminder's root node; every node DoMemoStream adds is appended under it,
        /// and a missing root makes those appends throw.
        /// </summary>
        protected virtual string ReminderRootElement()
        {
            return "//RicettaDemat";
        }
        /// <summary>
        /// Appended to the root XPath to find the list whose children receive TipoAmbulatorio.
        /// </summary>
        protected virtual string ReminderPrescriptionElement()
        {
            return "/ElencoPrescrizioni"; // alcune regioni non lo applicano a tutte le prescrizioni secondo le specifiche
        }

        /*
         * nre: NRE della ricetta
         */
        private string DoMemoStream(string xmlMwPrescription, string authenticationCode, string nre, string doctorSurname, string doctorName, string progrPrescr, string codProdPrest, string tipoAmbulatorio, string regionalInformation = "")
        {
            // Builds the reminder when the server sent no print stream. It transforms the
            // prescription XML to the external form, enriches it with NRE, authentication code,
            // barcodes, the doctor's name and options, then applies the reminder stylesheet and
            // returns the result.
            string xslForExternalPrescription = GetXslForExternalPrescription();// il progetto deve sapere il proprio dialog
            string xslForMemo = GetXslForMemo(prescriptionRow.DataExt);// il progetto deve sapere il proprio dialog
            string reminder_rootElement = ReminderRootElement();
            string reminder_prescriptionElement = ReminderPrescriptionElement();


            // The NRE is split after five characters into two barcode parts; a 15-character NRE
            // gives parts of 5 and 10. An NRE shorter than five throws.
            string memoNre3of9_1 = nre.Substring(0, 5);
            string memoNre3of9_2 = nre.Substring(5);

            /*ora mi faccio restituire l'xml esterno su cui il FOP deve basarsi*/
            XmlDocument dematXmlDoc = GetXmlExternalPrescriptionForMemo(xmlMwPrescription, xslForExternalPrescription);

            # region Aggiungi logo
            Dictionary<string, Beans.Commons.QueueParameter> queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
            string veneto_bollino_ecofarmacie = QueueUtils.GetParametro(queue_parameters, "VenetoBollinoEcofarmacie");
            // A VenetoBollinoEcofarmacie value of 'true' in any case adds AggiungiLogo with text
            // 'si' under the root.
            if (veneto_bollino_ecofarmacie.ToLower() == "true")
            {
                XmlNode aggiungi_logoNode = dematXmlDoc.CreateElement("AggiungiLogo");
                aggiungi_logoNode.InnerText = "si";
                dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(aggiungi_logoNode);
            }
            #endregion

            #region Aggiungi Nre
            
            // Nre, and CodiceAutenticazione below, are overwritten only if the transform produced
            // those nodes; they are not created here.
            XmlNode actualNode = dematXmlDoc.SelectSingleNode(reminder_rootElement + "/Nre");
            if (actualNode != null)
            {
                actualNode.InnerText = nre;
            }
            #endregion
            # region Aggiungo Codice di autenticazione
            actualNode = dematXmlDoc.SelectSingleNode(reminder_rootElement + "/CodiceAutenticazione");
            if (actualNode != null)
            {
                actualNode.InnerText = authenticationCode;
            }
            #endregion
            # region aggiungi barcode
            // NRE parte 1 e parte 2 3of9
            XmlNode barcodeNre3of9_1_Node = dematXmlDoc.CreateElement("Nre3of9_1");
            XmlNode barcodeNre3of9_2_Node = dematXmlDoc.CreateElement("Nre3of9_2");
            // Code 3 of 9 values are wrapped in '*', the start and stop character of that
            // symbology.
            barcodeNre3of9_1_Node.InnerText = "*" + memoNre3of9_1 + "*";
            barcodeNre3of9_2_Node.InnerText = "*" + memoNre3of9_2 + "*";
            // NRE parte 1 e parte 2 128
            XmlNode barcodeNre128_1_Node = dematXmlDoc.CreateElement("Nre128_1");
            XmlNode barcodeNre128_2_Node = dematXmlDoc.CreateElement("Nre128_2");
            // Code 128 is tried with start set B. If the output contains the character checked
            // for, it is encoded again with start set C. Every 128 barcode below follows the same
            // rule.
            barcodeNre128_1_Node.InnerText = GenericUtils.Code128(memoNre3of9_1, C128StartType.B);
            if (barcodeNre128_1_Node.InnerText.Contains("Ï"))
            {
                barcodeNre128_1_Node.InnerText = GenericUtils.Code128(memoNre3of9_1, C128StartType.C);
            }
            barcodeNre128_2_Node.InnerText = GenericUtils.Code128(memoNre3of9_2, C128StartType.B);
            if (barcodeNre128_2_Node.InnerText.Contains("Ï"))
            {
                barcodeNre128_2_Node.InnerText = GenericUtils.Code128(memoNre3of9_2, C128StartType.C);
            }
            // CodAssistitoNoCript (non ci sono casistiche in cui questa tag non viene valorizzata)
            XmlNode barCodeSss3of9Node = dematXmlDoc.CreateElement("CF3of9");
            // These barcode nodes are created even when their source node is missing and are then
            // appended empty.
            XmlNode barCodeSss128Node = dematXmlDoc.CreateElement("CF128");
            actualNode = dematXmlDoc.SelectSingleNode(reminder_rootElement + "/CodiceAssNoCript");
            if (actualNode != null)
            {
                string valore = actualNode.InnerText;
                barCodeSss3of9Node.InnerText = "*" + valore + "*";
                // 128
                barCodeSss128Node.InnerText = GenericUtils.Code128(valore, C128StartType.B);
                if (barCodeSss128Node.InnerText.Contains("Ï"))
                {
                    barCodeSss128Node.InnerText = GenericUtils.Code128(valore, C128StartType.C);
                }
            }
            // Codice fiscale medico 3of9
            XmlNode barCodeCFMedico3of9Node = dematXmlDoc.CreateElement("CF_MEDICO_3of9");
            XmlNode barCodeCFMedico128Node = dematXmlDoc.CreateElement("CF_MEDICO_128");

            actualNode = dematXmlDoc.SelectSingleNode(reminder_rootElement + "/CfMedico2"); // se non c'è il nodo CfMedico2, provo a inserire CfMedico1
            // An empty CfMedico2 also falls back to CfMedico1, not only a missing one.
            if (actualNode == null || string.IsNullOrEmpty(actualNode.InnerText))
            {
                actualNode = dematXmlDoc.SelectSingleNode(reminder_rootElement + "/CfMedico1");
            }
            if(actualNode != null)
            {
                string valore = actualNode.InnerText;
                // 3 of 9
                barCodeCFMedico3of9Node.InnerText = "*" + valore + "*";
                // 128
                barCodeCFMedico128Node.InnerText = GenericUtils.Code128(valore, C128StartType.B);
                if (barCodeCFMedico128Node.InnerText.Contains("Ï"))
                {
                    barCodeCFMedico128Node.InnerText = GenericUtils.Code128(valore, C128StartType.C);
                }
            }

            // APPEND DEI NODI BARCODE CREATI
            dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(barcodeNre3of9_1_Node);
            dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(barcodeNre3of9_2_Node);
            dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(barcodeNre128_1_Node);
            dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(barcodeNre128_2_Node);
            dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(barCodeSss3of9Node);
            dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(barCodeSss128Node);
            dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(barCodeCFMedico3of9Node);
            dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(barCodeCFMedico128Node);
            #endregion

            #region aggiungi nominativo (nome e cognome su unica stringa)
            XmlNode nominativoNode = dematXmlDoc.CreateElement("Nominativo");
            // Surname, then name, separated by one space, taken from the server response.
            nominativoNode.InnerText = doctorSurname + " " + doctorName;
            dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(nominativoNode);
            #endregion

            #region regional information
            if (!string.IsNullOrEmpty(regionalInformation))
            {
                XmlNode regionalInformationNode = dematXmlDoc.CreateElement("RegionalInformation");
                regionalInformationNode.InnerText = regionalInformation;
                dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(regionalInformationNode);
            }
            #endregion

            #region aggiungo codice tipo promemoria
            // The version comes from per-region properties keyed by the current user's region
            // code, and the node is added only when a value is set.
            string versionePromemoria = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "DEMAT_VERSIONE_PROMEMORIA", ((INorvatecUser)millewin.User).CodiceRegione);
            if (!string.IsNullOrEmpty(versionePromemoria))
            {
                XmlNode VersionePromemoriaNode = dematXmlDoc.CreateElement("VersionePromemoria");
                VersionePromemoriaNode.InnerText = versionePromemoria;
                dematXmlDoc.SelectSingleNode(reminder_rootElement).AppendChild(VersionePromemoriaNode);
            }
            #endregion

            #region aggiungi tipo ambulatorio in ogni Prestazione
            // progrMonitor devon essere separati da |
            // codProdPrest devono essere separati da |
            // tipo ambulatorio devono essere separati da |
            // al progrMonitor 1 corrispondere un codProdPrest 1 E tipo ambulatorio 1...

            if (progrPrescr.EndsWith("|"))
            {
                // A trailing '|' is removed from each list so Split yields no empty last item.
                progrPrescr = progrPrescr.Substring(0, progrPrescr.Length - 1);
            }
            if (codProdPrest.EndsWith("|"))
            {
                codProdPrest = codProdPrest.Substring(0, codProdPrest.Length - 1);
            }
            if (tipoAmbulatorio.EndsWith("|"))
            {
                tipoAmbulatorio = tipoAmbulatorio.Substring(0, tipoAmbulatorio.Length - 1);
            }

            // Worked example: progrPrescr '2|1' with tipoAmbulatorio 'A|B' puts B on the first
            // child and A on the second, because entry i pairs with the child whose position
            // equals the number in entry i.
            String[] spliutValues = progrPrescr.Split('|');
            String[] tipoAmbulatorioValues = tipoAmbulatorio.Split('|');

            // x ogni monitor
            int nChild = 0;
            // Children are numbered from 1 in document order, and nChild counts every child node
            // of the list, whatever its node type.
            foreach (XmlNode xMonitorNode in dematXmlDoc.SelectSingleNode(reminder_rootElement + reminder_prescriptionElement).ChildNodes)
            {
                nChild++;
                for (int i = 0; i < spliutValues.Length; i++)
                {
                    // Non-numeric entries and entries beyond the TipoAmbulatorio list are skipped;
                    // the first matching entry wins, and later matches for the same child are
                    // ignored.
                    int nMonitor;
                    // splitto per trovare il monitor corrispondente
                    if (int.TryParse(spliutValues[i], out nMonitor) && i < tipoAmbulatorioValues.Length)
                    {
                        // se lo trovo => trovo il tipo ambulatorio ed aggiungo il campo al monitor corrispondente
                        XmlNode xTipoAmbNode = dematXmlDoc.CreateElement("TipoAmbulatorio");
                        xTipoAmbNode.InnerText = tipoAmbulatorioValues[i];

                        if (nChild == nMonitor)
                        {
                            xMonitorNode.AppendChild(xTipoAmbNode);
                            break;
                        }
                    }
                }
            }
            #endregion

            #region per il sac dell'ulss 20, le disposizioni regionali sono ora presenti nella stampa
            // The regional text replaces DispReg only when the transform produced that node; no
            // node is created otherwise.
            if(!string.IsNullOrEmpty(disposizioniRegionali))
            {
                actualNode = dematXmlDoc.SelectSingleNode(reminder_rootElement + "/DispReg");
                if (actualNode != null)
                {
                    actualNode.InnerText = disposizioniRegionali;
                }
            }
            #endregion

            ManagerProxy.getInstance().DebugLogManager.LogFile(dematXmlDoc.InnerXml, "prescription_for_apply_memo.xml", true);
            // PARTE LAYOUT "NUOVO SAC"
            XmlDocument xmlApplyMemo = new XmlDocument();
            // Applies the reminder stylesheet with the shared XmlResolver. The output is reloaded
            // as XML, logged and returned as a string.
            xmlApplyMemo.LoadXml(GenericUtils.TransformXml(dematXmlDoc.InnerXml, xslForMemo, ManagerProxy.getInstance().XmlResolver));
            string memoSatmentResult = xmlApplyMemo.InnerXml;
            ManagerProxy.getInstance().DebugLogManager.LogFile(memoSatmentResult, "SOGEI/Promemoria_Test.xml", true);
            return memoSatmentResult;
        }


        /// <summary>
        /// Converte XML di prescrizione in formato MW in XML in forma standard,
        /// generale e indipendente da specifiche di progetto
        /// </summary>
        /// <param name="xmlMwPrescription"></param>
        /// <returns></returns>
        protected virtual XmlDocument GetXmlExternalPrescriptionForMemo(string xmlMwPrescription, string xslForExternalPrescription)
        {
            // Invalid XML characters are removed from the input before the transform, and the
            // transformed text is then loaded as a document.
            xmlMwPrescription = GenericUtils.RemoveXMLInvalidChar(xmlMwPrescription);

            XmlDocument resultXmlDoc = new XmlDocument();
            resultXmlDoc.LoadXml(GenericUtils.TransformXml(xmlMwPrescription, xslForExternalPrescription, ManagerProxy.getInstance().XmlResolver));
            return resultXmlDoc;
        }

        /// <summary>
        /// Returns the first name with capitalised words followed by the surname in upper case. On
        /// a parse error it logs and returns the text built so far, normally empty.
        /// </summary>
        private string GetPatientFullNameFromXmlMwPrescription(string xmlMwPrescription)
        {
            string patientFullName = string.Empty;
            try
            {
                XmlDocument pXml = new XmlDocument();
                pXml.LoadXml(xmlMwPrescription);
                string docEl = pXml.DocumentElement.Name;
                string xpath = docEl + "/Elenco_pazienti/PAZIENTE";
                patientFullName = Tools.CapitalizeWords(Tools.GetValue(pXml, xpath + "/PERSONA/nome_persona"))
                               + " " + Tools.GetValue(pXml, xpath + "/PERSONA/cognome").ToUpper();
            }
            catch (Exception e)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("problemi nel recupero lista prescrizioni", LogLevel.ERROR);
                logger.Error("problemi nel recupero lista prescrizioni", e);
            }
            return patientFullName;
        }

        /// <summary>
        /// Takes names from the first non-empty list among PRESCRIZIONE_ACCERTAMENTO,
        /// PRESCRIZIONE_FARMACO (using nome_farmaco_stampato) and PRESCRIZIONE_VARIA, joined by
        /// '|'. Two items give 'A|B'. XPath positions start at 1, hence the loop bounds.
        /// </summary>
        private string GetPrescriptionListFromXmlMwPrescription(string xmlMwPrescription)
        {
            string prescriptionList = string.Empty;
            try
            {
                string pre, node;
                XmlDocument pXml = new XmlDocument();
                pXml.LoadXml(xmlMwPrescription);
                pre = pXml.DocumentElement.Name;
                pre += "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO";
                node = "nome_prescrizione";
                int prescrNum = Tools.GetOccurrences(pXml, pre);
                if (prescrNum == 0)
                {
                    pre = pXml.DocumentElement.Name;
                    pre += "/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO";
                    node = "nome_farmaco_stampato";
                    prescrNum = Tools.GetOccurrences(pXml, pre);
                    if (prescrNum == 0)
                    {
                        pre = pXml.DocumentElement.Name;
                        pre += "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA";
                        node = "nome_prescrizione";
                        prescrNum = Tools.GetOccurrences(pXml, pre);
                    }
                }
                for (int i = 1; i <= prescrNum; i++)
                {
                    prescriptionList += Tools.GetValue(pXml, pre + "[" + i.ToString() + "]/" + node);
                    if (i < prescrNum)
                    {
                        prescriptionList += "|";
                    }
                }
            }
            catch (Exception e)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("problemi nel recupero lista prescrizioni", LogLevel.ERROR);
                logger.Error("problemi nel recupero lista prescrizioni", e);
            }
            return prescriptionList;
        }

        /// <summary>
        /// Upper-cased tipo_impegnativa of the impegnativa list; returns empty after logging when
        /// the XML cannot be read.
        /// </summary>
        protected string GetPrescriptionTypeFromXmlMwPrescription(string xmlMwPrescription)
        {
            string value = string.Empty;
            try
            {
                XmlDocument pXml = new XmlDocument();
                pXml.LoadXml(xmlMwPrescription);

                string node;
                node = pXml.DocumentElement.Name + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa";
                value = Tools.GetValue(pXml, node).ToUpper();
            }
            catch (Exception e)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("problemi nel recupero tipo impegnativa", LogLevel.ERROR);
                logger.Error("problemi nel recupero tipo impegnativa", e);
            }
            return value;
        }
        #endregion

        /// <summary>
        /// Default server name 'ASL'; projects override it to name their own server.
        /// </summary>
        protected virtual string GetNomeServer()
        {
            return "ASL";
        }

        /// <summary>
        /// Gets an NRE for the heading doctor's fiscal code from the TeldemexClient lot service.
        /// Address and port come from system options, else the server IP and port 10083. With
        /// automatic download enabled and few lots left, it downloads a lot with per-project
        /// credentials and asks again. With no NRE a warning is shown and both out messages explain
        /// it. Exceptions in the main block become messages.
        /// </summary>
        protected string GetNreFromTeldemexclient(out string notifyMessage, out string internalMessage)
        {
            string nre = string.Empty;

            notifyMessage=string.Empty;
            internalMessage = string.Empty;
            # region (istruzione per recupero iup)

            int NumeroLottiIniziali = 0,
                NumeroLottiGenerati = 0,
                NumeroLottiRimasti = 0;

            try
            {
                // Falls back to IdIntestatarioMw in DataExt when no heading doctor with a fiscal
                // code is set.
                if (intestatario == null || string.IsNullOrEmpty(intestatario.CodiceFiscale))
                {
                    IdMwUser idIntestatario = IdMwUser.GetIdMw(QueueUtils.GetParametro(Elvetia.Queue.Consumer.QueueUtils.DecodeParameters(prescriptionRow.DataExt), "IdIntestatarioMw"));
                    intestatario = DaoTools.GetProfessionistaFromParamsByIdMw(glb_params, millewin, idIntestatario);

                    logger.Info("GetNreFromTeldemexclient(): intestatario da parametri (" + idIntestatario.IdEsa + ")");
                }
                if (!string.IsNullOrEmpty(intestatario.CodiceFiscale))
                {
                    string server_ip = millewin.GetOpzione(Beans.TipoOpzione.SISTEMA, "OPZIONI\\NRE_server_ip");
                    string server_port = millewin.GetOpzione(Beans.TipoOpzione.SISTEMA, "OPZIONI\\NRE_server_port");
                    if (string.IsNullOrEmpty(server_ip))
                    {
                        server_ip = GenericUtils.GetMillewinServerIp();
                    }
                    if (string.IsNullOrEmpty(server_port))
                    {
                        // The port is used only when the option is empty; a non-numeric stored
                        // port makes Convert.ToInt32 throw into the catch below.
                        server_port = "10083";
                    }
                    TeldemexClient clientLottiNRE = new TeldemexClient(server_ip, Convert.ToInt32(server_port));

                    logger.Info("GetNreFromTeldemexclient(): clientLottiNRE.dammiNRE(" + intestatario.CodiceFiscale + ")");
                    // dammiNRE also updates the three lot counters through ref.
                    // NumeroLottiIniziali then drives the download check.
                    nre = clientLottiNRE.dammiNRE(intestatario.CodiceFiscale, ref NumeroLottiIniziali, ref NumeroLottiGenerati, ref NumeroLottiRimasti);

                    # region auto-generazione
                    string nre_auto = millewin.GetOpzione(Beans.TipoOpzione.DEMAT_CONFIG, "NRE_auto");
                    string nre_id_eff = millewin.GetOpzione(Beans.TipoOpzione.DEMAT_CONFIG, "NRE_id_eff");
                    if (GenericUtils.String2Logic(nre_auto) && !string.IsNullOrEmpty(nre_id_eff))
                    {
                        // The threshold is 20 when NRE_id_eff is '0' and 200 otherwise. With '0',
                        // 15 lots trigger a download and 25 do not.
                        int lotto_min = ("0".Equals(nre_id_eff)) ? 20 : 200;
                        if (NumeroLottiIniziali <= lotto_min)
                        {
                            // devo scaricare il lotto ASYNC

                            // scarico
                            logger.Info("Call Scarica lotto SAC");
                            string KEY_SAC = "sogei";        // Sogei
                            var r = "";
                            if (millewin.Dparameters.ContainsKey("Progetto"))
                            {
                                var progetto = millewin.Dparameters["Progetto"].Value;
                                r = progetto;
                                // The project name from Dparameters becomes the credential key
                                // prefix, except for MELSARIX and VENETO, which keep "sogei". The keys
                                // read are then "<prefix>_uid" and "<prefix>_pwd".
                                if (!string.IsNullOrEmpty(progetto) && r != "MELSARIX" && r != "VENETO" ) 
                                {
                                    KEY_SAC = progetto;
                                }
                            }

                            string uid = millewin.GetOpzione(TipoOpzione.DEMAT_CONFIG, KEY_SAC + "_uid");
                            string pwd = millewin.GetOpzione(TipoOpzione.DEMAT_CONFIG, KEY_SAC + "_pwd");
                            // A missing password, or one marked '_BLOCKED', skips the download
                            // entirely, so the earlier NRE result stands.
                            if (!string.IsNullOrEmpty(pwd) && pwd != "_BLOCKED")        // non BLOCCATO
                            {
                                int ret = clientLottiNRE.prendiLottoSAC(intestatario.CodiceFiscale, ((INorvatecUser)millewin.User).CodiceRegione, nre_id_eff, null, uid, pwd);
                                if (KEY_SAC == "sogei")
                                {

                                    // For the default prefix only, the three return codes checked
                                    // mark the password blocked in the options and record
                                    // lockCredenziali and the blocked value in DataExt, so later
                                    // downloads are skipped.
                                    if (ret == -12 || ret == -14 || ret == -15)
                                    {
                                        // è stata bloccata la password sacco -- BLOCCA!
                                        millewin.SetOpzione(TipoOpzione.DEMAT_CONFIG, "sogei_pwd", "_BLOCKED");
                                        // inserisco la pwd nel DB
                                        var queue_parameters = QueueUtils.DecodeParameters(prescriptionRow.DataExt);
                                        QueueUtils.AddParameter(queue_parameters, "lockCredenziali", "sogei_pwd");

                                        QueueUtils.AddParameter(queue_parameters, "sogei_pwd", "_BLOCKED");
                                        prescriptionRow.DataExt = QueueUtils.EncodeParameters(queue_parameters);
                                    }
                                }

                                //  se sono riuscito a scaricare --> provo a rileggere l'nre
                                if (ret != -1 && string.IsNullOrEmpty(nre))
                                {
                                    // A second request runs only if the download did not return -1
                                    // and the first request gave no NRE.
                                    nre = clientLottiNRE.dammiNRE(intestatario.CodiceFiscale, ref NumeroLottiIniziali, ref NumeroLottiGenerati, ref NumeroLottiRimasti);
                                }
                            }


                        }
                    }
                    #endregion

                    clientLottiNRE = null;
                    // If the user declines to exit at the "NRE finished" warning, the NRE stays
                    // empty and the empty-NRE message below is set.
                    if (nre == string.Empty && !ManagerProxy.getInstance().DebugMessageManager.ShowWarningAndAskConfirmationToExit("ATTENZIONE: terminati NRE disponibili su questa postazione." + Environment.NewLine + "L'impegnativa corrente non è stata inviata." + Environment.NewLine + Environment.NewLine + "Scaricare lotto NRE.", string.Empty, string.Empty, true))
                    {
                        nre = string.Empty;
                    }

                    if (nre == string.Empty)
                    {
                        notifyMessage = "nessun NRE trovato: verificare di avere scaricato un lotto NRE.";
                        internalMessage = "nessun NRE trovato: verificare di avere scaricato un lotto NRE.";
                        logger.Warn(internalMessage);
                    }
                }
                else
                {
                    // Without a fiscal code no request is made, and both messages name the doctor.
                    notifyMessage = "imposssibile recuperare NRE: assente codice fiscale dell'intestatario (" + intestatario.Cognome + " " + intestatario.Nome + ").";
                    internalMessage = "imposssibile recuperare NRE: assente codice fiscale dell'intestatario (" + intestatario.Cognome + " " + intestatario.Nome + ").";
                    logger.Warn(internalMessage);
                }
            }
            catch (Exception e)
            {
                notifyMessage = "problemi nel recupero nre";
                internalMessage = "problemi nel recupero nre (" + e.Message + ")";
                logger.Error(internalMessage, e);
            }
           

            #endregion

            logger.Debug("NRE founded " + intestatario.Cognome + " NRE: " + nre);
            return nre;
        }

        private void MarkPrescriptionAsDeleted()
        {
        }

        /// <summary>
        /// Builds the cancellation request from the external XML: the sending doctor's fiscal code
        /// from MEDICO_INVIANTE and the nre of the first IMPEGNATIVA. A non-empty PIN is set,
        /// encrypted with the certificate's RSA public key when a certificate is given. A missing
        /// node throws NullReferenceException.
        /// </summary>
        protected AnnullaPrescrittoRichiesta GetMelsarixDematCancellationRequest(string xmlExternalPrescription, string pincode, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            AnnullaPrescrittoRichiesta xmlPrescCanc = new AnnullaPrescrittoRichiesta();
            if (!string.IsNullOrEmpty(pincode))
            {
                if (certificate != null)
                {
                    pincode = GenericUtils.EncryptBase64((System.Security.Cryptography.RSACryptoServiceProvider)certificate.PublicKey.Key, pincode);
                }
                xmlPrescCanc.pinCode = pincode;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlExternalPrescription);
            xmlPrescCanc.cfMedico = xmlDoc.SelectSingleNode("//Intestazione/MEDICO_INVIANTE/MMG/PERSONA/codice_fiscale").InnerText;
            xmlPrescCanc.nre = xmlDoc.SelectSingleNode("//Elenco_impegnative/IMPEGNATIVA/nre").InnerText;
            return xmlPrescCanc;
        }
        #endregion
    }
}
