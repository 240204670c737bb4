/*
 * Exposes a COM-visible facade that a host application uses to reach a cloud calendar service, to
 * resolve per-user tokens and identifiers, to report whether a user has pending requests on a
 * booking service, and to send mail. Most calendar calls go from thin public wrappers into
 * MakeMilleCalendarCall, which resolves the caller's organization, practitioner id and Azure token
 * and then dispatches on the method name to MilleCalendar_Service. Users, fiscal codes,
 * authentications, doctor records, licences and messages are cached in static dictionaries keyed
 * by user id or fiscal code. Every instance in the process therefore shares those caches, together
 * with the connection parameters and URLs set by the most recent constructor. Pending-request
 * checks go through SegnalaPendenzeEX, which throttles by a per-user interval and hands the
 * network check to a BackgroundWorker whose completion handler stores the shared result flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Utility;
using Beans;
using System.Diagnostics;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using HealthBook.Utility;
using HealthBook.Forms; 
using Microsoft.Win32;
using MyHealthBook.Web.Api.Dto; 
using System.Xml.Serialization;
using MilleBridge;
using MilleBridge.Adapter;
using Elvetia.Log;
using System.Net;

namespace HealthBook
{
    /// <summary>
    /// The COM attributes expose the class to COM clients only through ISalutePersonale, with no
    /// generated class interface, under the ProgId given below.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterface(
    System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ISalutePersonale))]
    [System.Runtime.InteropServices.ProgId("SalutePersonale.1.0")]

    public class SalutePersonale : ISalutePersonale, IDisposable
    {
        #region Variabili statiche

        /// <summary>
        /// Shared by all instances and null until some instance calls InitLog, which LogLine and
        /// several entry points trigger lazily when it is still unset.
        /// </summary>
        public static log4net.ILog Logger;

        public static string user_demat_name = string.Empty;
        public static string user_demat_password = string.Empty;

        public const string REGISTRO_PRIDADEX = "REG0037";
        public const string REGISTRO_PRIDADEX_LIGHT = "REG0046";
        public const string REGISTRO_PRIDADEX_ARRUOLAMENTO_INCOMPLETO = "REG0047";
        public const string MSG_TO_ENABLE_COLLABS_TO_SEE_PATIENTS_MSG = "AVVISO: il tuo medico ha attivato la condivisione dei messaggi e delle automisurazioni con i sostituti";

        /// <summary>
        /// Built-in endpoints that GetUrl and GetSiteUrl fall back to when the region settings
        /// carry no override.
        /// </summary>
        private static string PRIDADEX_URL = "https://api.booking-service.example/api";
        private static string PRIDADEXSITE_URL = "https://www.booking-service.example/";

        /// <summary>
        /// _url, _siteUrl, _timeout and _proxy are static but assigned by each constructor, so the
        /// values from the most recently constructed instance apply to every instance.
        /// </summary>
        private static string _url;
        private static string _siteUrl;
        /// <summary>
        /// Default used until a constructor replaces it with GenericUtility.GetTimeout().
        /// </summary>
        private static int _timeout = 15000;
        private static WebProxy _proxy;

        /// <summary>
        /// Per-instance guard so that InitLog configures the shared logger at most once from this
        /// object.
        /// </summary>
        private bool InitializeLog = true;

        /// <summary>
        /// The connectivity probe in SegnalaPendenzeEX runs only on the first call per instance,
        /// and its outcome stays in ConnectionAvailable for the life of the object, so after a
        /// failed probe this instance returns the cached flag without checking again.
        /// </summary>
        private bool verifica_connettivita = true;
        private bool ConnectionAvailable = true;

        /// <summary>
        /// Once controllo_ciclico_verificato is true, the interval in pendenze_controllo_ciclico
        /// (in seconds, with 0 meaning no timed checks) is reused for this instance instead of
        /// being recomputed from the doctor's permissions.
        /// </summary>
        private bool controllo_ciclico_verificato = false;
        private int pendenze_controllo_ciclico = 0;
        private string _calendarLoggedUserId = string.Empty;

        public static string programName = "PridaDex";
        /// <summary>
        /// Replaced by every constructor and passed to every database adapter and proxy lookup in
        /// the class.
        /// </summary>
        private static DBConnectionParams _connectionParams;
        private static User _utenteFromNorvatec;
        /// <summary>
        /// Authentication cache keyed by fiscal code, filled by GetMMGAuthenticationByAzureAccount
        /// and exposed through MmgAuthList, whose setter can replace the whole dictionary.
        /// </summary>
        public static Dictionary<string, MMGAuthentication> _mmgAuthList = new Dictionary<string, MMGAuthentication>();
        #endregion

        /// <summary>
        /// MMGAuthentication usati per recuperare token azure dell'utente millewin collegato per recuperare i token di pridaDex associati a chi sta aprendo il pridaDex
        /// </summary>
        private static Dictionary<string, MMGAuthentication> _mmgAuthForMBList;
        /// <summary>
        /// Lista dei messaggi di milleCalendar indicizzata dal cf del medico pridaDex
        /// </summary>
        private static Dictionary<string, List<string>> _mmgCalendarMessages;
        /// <summary>
        /// Informazioni sullo stato delle agende, della ricetta demat e dell'assistiti associati all'utenza
        /// </summary>
        private static Dictionary<string, License> _mmgCalendarUserInfo;
        /// <summary>
        /// Lookup caches keyed by user id, holding practitioner FHIR ids, loaded user records and
        /// fiscal codes; this class never removes their entries, so a changed user record is not
        /// seen again for the life of the process.
        /// </summary>
        private static Dictionary<string, string> FHIRidbyUserid = new Dictionary<string, string>();
        private static Dictionary<string, User> UtentibyUserid = new Dictionary<string, User>();
        private static Dictionary<string, string> CFbyUserid = new Dictionary<string, string>();
        /// <summary>
        /// Shared dictionary handed to GenericUtility.GetAuthentication and
        /// GenericUtility.ExistAccountForCF when resolving accounts.
        /// </summary>
        public static Dictionary<string, bool> _userExistence = new Dictionary<string, bool>();
        /// <summary>
        /// Starts at construction time, so with a 600-second interval the first timed background
        /// check is not launched until about 570 seconds after the object is created, unless the
        /// AVVIO permission starts one at once.
        /// </summary>
        private DateTime lastPendingCheckDate = System.DateTime.Now;
        /// <summary>
        /// Doctor records cached by fiscal code, filled by GetDoctor.
        /// </summary>
        private static Dictionary<string, DoctorDto2> _mmgDoctorsDto;
        /// <summary>
        /// Last known pending-request result, shared by all instances; SegnalaPendenzeEX and the
        /// worker's completion handler write it, and it is returned whenever a check is skipped.
        /// </summary>
        private static bool _result_almeno_una_pendenza = false;
        /// <summary>
        /// User ids whose service is active, rebuilt by LoadUserWithMBAttivo; when it is empty
        /// SegnalaPendenzeEX reports no pending requests.
        /// </summary>
        private static List<string> _userWithPridaDexAttivo = new List<string>();
        /// <summary>
        /// Created only by the host constructor; it runs Thread_CheckPendingRequest_Function away
        /// from the calling thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker background_CheckPending;

        /// <summary>
        /// Cuts each &lt;!-- ... --&gt; block from its start tag through the next end tag, then
        /// searches the shortened text again from the beginning; afterwards each doubled
        /// newline-tab pair left by the cuts becomes a single one. For example,
        /// &lt;a&gt;x&lt;!--c--&gt;y&lt;/a&gt; becomes &lt;a&gt;xy&lt;/a&gt;.
        /// </summary>
        private static string RemoveCommentsFromXML(string sXML)
        {
            string sStartTag = "<!--";
            string sEndTag = "-->";

            string sNewXML = sXML;

            int iPosStart = sXML.IndexOf(sStartTag);

            while (iPosStart > 0)
            {
                int iPosEnd = sNewXML.IndexOf(sEndTag, iPosStart + sStartTag.Length);

                sNewXML = sNewXML.Substring(0, iPosStart) + sNewXML.Substring(iPosEnd + sEndTag.Length);

                iPosStart = sNewXML.IndexOf(sStartTag);
            }

            sNewXML = sNewXML.Replace("\n\t\n\t", "\n\t");

            return sNewXML;
        }

        /// <summary>
        /// Returns null instead of throwing when the text cannot be stripped or deserialized as a
        /// MessageBean; the failure is only logged, and ElencoMessaggiCloud treats the null as an
        /// invalid message.
        /// </summary>
        private static MessageBean GetMessageFromXML(string sXML)
        {
            MessageBean oMessageBean = null;

            try
            {
                string sNewXML = RemoveCommentsFromXML(sXML);

                XmlSerializer xs = new XmlSerializer(typeof(MessageBean));

                using (TextReader reader = new StringReader(sNewXML))
                {
                    oMessageBean = (MessageBean)xs.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return oMessageBean;
        }

#region ISalutePersonale Members

#region nuove funzioni calendario

        /// <summary>
        /// Restituisce la versione del calendario
        /// </summary>
        /// <returns></returns>
        public string VersioneCalendar()
        {
            // Fixed string; it does not read any assembly version.
            return "1.0.0.0";
        }

        /// <summary>
        /// Restituisce l'ultimo errore di MilleCalendar.dll
        /// </summary>
        /// <returns></returns>
        public string GetLastError()
        {
            return HealthBook.MilleCalendar_Service.GetLastError();
        }

        /// <summary>
        /// Restituisce la parte cloud-ENV di cloudcalendar che identifica l'ambiente in cui è contenuto il millecalendar chiamato
        /// </summary>
        /// <returns></returns>
        public string GetAmbient()
        {
            // Stays prod when the calendar URL has no hyphen, or has one only at index 0.
            string sAmbient = "prod";

            string sCalendarUrl = HealthBook.Utility.GenericUtility.GetCalendarUrl();

            // Takes the text between the first hyphen and the next dot. For a host such as
            // cal-test.x, p1 is 3 and becomes 4 after the increment, p2 is 8, and the result is
            // test.
            int p1 = sCalendarUrl.IndexOf("-");
            if (p1 > 0)
            {
                p1++;
                int p2 = sCalendarUrl.IndexOf(".", p1);

                sAmbient = sCalendarUrl.Substring(p1, p2 - p1);
            }

            return sAmbient;
        }
        
        /// <summary>
        /// Resolves the organization and the fiscal code before the call; the fiscal code comes
        /// from the CFbyUserid cache only, so it is empty unless an earlier lookup filled it. An
        /// exception's message is returned in place of the URL, and the outcome is logged either
        /// way.
        /// </summary>
        public string GetUrlForContestSwap(string sUserID, string sNoteBookID)
        {
            string sUrl = "";

            string sOrganizationID = GetOrganization(sUserID);
            string sCF = GetCFFromUserID(sUserID);

            try
            {
                sUrl = HealthBook.MilleCalendar_Service.GetUrlForContestSwap(GetJwtTokenByUserid(sUserID), sOrganizationID, sNoteBookID, sCF);
            }
            catch (Exception oEx)
            {
                sUrl = oEx.Message;
            }

            LogLine("GetUrlForContestSwap: " + sUrl, DebugLevel.Info);

            return sUrl;
        }

        /// <summary>
        /// Wraps GetJwtTokenByUserid and returns exception text instead of throwing; because
        /// GetJwtTokenByUserid already catches its own errors and returns an empty string, an empty
        /// result is the usual failure value.
        /// </summary>
        public string GetJWTFromUserID(string sUserID)
        {
            string sJwt = "";

            try
            {
                sJwt = GetJwtTokenByUserid(sUserID);
            }
            catch (Exception oEx)
            {
                sJwt = oEx.Message;
            }

            return sJwt;
        }

        /// <summary>
        /// Resolves a practitioner FHIR id in this order: the dev_debug FHIR_PractitionerID
        /// setting, then the per-user cache, then a lookup. Unless fhir_id_with_azure_token is yes,
        /// the lookup sends the target user's fiscal code with the logged user's JWT, and the
        /// result is cached even when empty. With yes, the id is read from the target user's own
        /// JWT, and a missing JWT leaves the cache untouched so the next call tries again.
        /// </summary>
        public string GetFHIRIDFromUserID(string sLoggedUserID, string sUserID)
        {
            string sFhirID = "";

            string sFHIR_PractitionerID = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("dev_debug", "FHIR_PractitionerID");
            if (!string.IsNullOrEmpty(sFHIR_PractitionerID))
            {
                sFhirID = sFHIR_PractitionerID;
            }
            else
            {
                if (FHIRidbyUserid == null)
                {
                    FHIRidbyUserid = new Dictionary<string, string>();
                }

                if (FHIRidbyUserid.ContainsKey(sUserID))
                {
                    sFhirID = FHIRidbyUserid[sUserID];
                }
                else
                {
                    if (((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("dev_debug", "fhir_id_with_azure_token") != "yes"))
                    {
                        string sJWT = GetJWTFromUserID(sLoggedUserID);
                        // Unlike GetCFFromUserID, GetCFByUserId loads the user from the database
                        // when the fiscal code is not cached, and it throws when the user does not
                        // exist.
                        string sCF = GetCFByUserId(sUserID);                        
                        string s_FHIRId = MilleCalendar_Service.GetFHIRIDFromFiscalCode(sCF, sJWT);

                        // The ContainsKey check above makes this the first entry for the id, so
                        // Add cannot hit a duplicate key here.
                        FHIRidbyUserid.Add(sUserID, s_FHIRId);

                        sFhirID = FHIRidbyUserid[sUserID];
                    }
                    else
                    {
                        string sJWT = GetJWTFromUserID(sUserID);

                        if (!string.IsNullOrEmpty(sJWT))
                        {
                            string s_FHIRId = HealthBook.MilleCalendar_Service.GetFHIRIDFromJWT(sJWT);

                            FHIRidbyUserid.Add(sUserID, s_FHIRId);

                            sFhirID = FHIRidbyUserid[sUserID];

                            LogLine("UserID: " + sUserID + ", ID Practitioner FHIR: " + sFhirID, SalutePersonale.DebugLevel.Info);
                        }
                        else
                        {
                            sFhirID = "";

                            LogLine("UserID: " + sUserID + ", JWT non disponibile", SalutePersonale.DebugLevel.Info);
                        }
                    }
                }
            }

            return sFhirID;
        }

        #region Adapter HttpClient logic

        /// <summary>
        /// Shared dispatcher for the calendar wrappers. aParams[0] is always the user id,
        /// aParams[1] the surgery or notebook id, and aParams[2] and aParams[3] the method-specific
        /// values such as a date, booking XML or annotation. The practitioner id and organization
        /// are resolved for every method, even those that do not pass them on. Any exception,
        /// including an index error from too few parameters, is logged and its message becomes the
        /// return value.
        /// </summary>
        private string MakeMilleCalendarCall(string sMethodName, params string[] aParams)
        {
            string sResult = "";

            string sUserID = "";
            string sAccessToken = "";
            string sNoteBookID = "";

            try
            {
                sUserID = aParams[0];

                // The same id is used as both the logged user and the target, so any fiscal-code
                // lookup runs with this user's own token.
                string sDoctorID = GetFHIRIDFromUserID(sUserID, sUserID);
                string sOrganizationID = GetOrganization(sUserID);

                // ElencoMessaggiCloud gets no access token here, and its second parameter goes
                // straight to the service instead of being read as a notebook id.
                if (sMethodName != "ElencoMessaggiCloud")
                {
                    sAccessToken = GetJwtTokenByUserid(sUserID);

                    if (aParams.Length > 1)
                    {
                        sNoteBookID = aParams[1];
                    }
                }

                string sFormatString = "";

                string sRes = "";

                // A method name with no matching case leaves sRes empty; an empty string is
                // returned and the call is still logged as received.
                switch (sMethodName)
                {
                    case "ListaAmbulatori":
                        sRes = MilleCalendar_Service.ListaAmbulatori(sAccessToken, sOrganizationID, sDoctorID);
                        break;
                    case "ListaAgendePerAmbulatorio":
                        sRes = MilleCalendar_Service.ListaAgendePerAmbulatorio(sAccessToken, sNoteBookID, sDoctorID);
                        break;
                    case "ListaAgendePerMedico":
                        // Without a practitioner id the agenda list is not requested; the warning
                        // and the empty result are the only signal of this.
                        if (!string.IsNullOrEmpty(sDoctorID))
                        {
                            sRes = MilleCalendar_Service.ListaAgendePerMedico(sAccessToken, sOrganizationID, sDoctorID);
                        }
                        else
                        {
                            LogLine("Impossibile ottenere PractitionerID per " + sUserID, DebugLevel.Warning);
                            sRes = "";
                        }
                        break;
                    case "DettagliAgenda":
                        sRes = MilleCalendar_Service.DettagliAgenda(sAccessToken, sNoteBookID);
                        break;
                    case "PartecipantiAgenda":
                        sRes = MilleCalendar_Service.PartecipantiAgenda(sAccessToken, sNoteBookID);
                        break;
                    case "DistribuzioneAppuntamentiPerAgenda":
                        sRes = MilleCalendar_Service.DistribuzioneAppuntamentiPerAgenda(sAccessToken, sNoteBookID, aParams[2]);
                        break;
                    case "DistribuzioneNotePerAgenda":
                        sRes = MilleCalendar_Service.DistribuzioneNotePerAgenda(sAccessToken, sNoteBookID, aParams[2]);
                        break;
                    case "DistribuzioneSlotPerAgenda":
                        sRes = MilleCalendar_Service.DistribuzioneSlotPerAgenda(sAccessToken, sNoteBookID, aParams[2]);
                        break;
                    case "ListaSlotAgendaPerGiorno":
                        sRes = MilleCalendar_Service.ListaSlotAgendaPerGiorno(sAccessToken, sNoteBookID, aParams[2], sDoctorID);
                        break;
                    case "AggiungiAppuntamento":
                        sRes = MilleCalendar_Service.AggiungiAppuntamento(sAccessToken, sNoteBookID, aParams[2]);
                        break;
                    case "EliminaAppuntamento":
                        sRes = MilleCalendar_Service.EliminaAppuntamento(sAccessToken, sNoteBookID, aParams[2]);
                        break;
                    case "ModificaAppuntamento":
                        sRes = MilleCalendar_Service.ModificaAppuntamento(sAccessToken, sNoteBookID, aParams[2]);
                        break;
                    case "AggiungiAppuntamentoFuoriOrario":
                        // Reads only the fiscal-code cache, so the value is empty unless
                        // GetCFByUserId has already cached it for this user.
                        string sCF = GetCFFromUserID(sUserID);
                        sRes = MilleCalendar_Service.AggiungiAppuntamentoFuoriOrario(sAccessToken, sNoteBookID, aParams[2], sDoctorID, sCF);
                        break;
                    case "URLTelevisita":
                        sRes = MilleCalendar_Service.URLTelevisita(sAccessToken, sNoteBookID, aParams[2]);
                        break;
                    case "LeggiNotaDelGiorno":
                        sRes = MilleCalendar_Service.LeggiNotaDelGiorno(sAccessToken, sNoteBookID, aParams[2]);
                        break;
                    case "AggiungiNotaDelGiorno":
                        sRes = MilleCalendar_Service.AggiungiNotaDelGiorno(sAccessToken, sNoteBookID, aParams[2], aParams[3]);
                        break;
                    case "EliminaNotaDelGiorno":
                        sRes = MilleCalendar_Service.EliminaNotaDelGiorno(sAccessToken, sNoteBookID, aParams[2]);
                        break;
                    case "ModificaNotaDelGiorno":
                        sRes = MilleCalendar_Service.ModificaNotaDelGiorno(sAccessToken, sNoteBookID, aParams[2], aParams[3]);
                        break;
                    case "ElencoMessaggiCloud":
                        sRes = MilleCalendar_Service.ElencoMessaggiCloud(sUserID, aParams[1]);                        
                        break;
                }

                sResult = sRes;

                sFormatString = "Ricevuta chiamata " + sMethodName + " per conto di " + sUserID + 
                                " - Organization: " + sOrganizationID + 
                                " Practitioner: " + sDoctorID;

                LogLine(sFormatString, DebugLevel.Info);
            }
            catch (Exception oEx)
            {
                LogLine(sMethodName + " error: " + oEx.Message, DebugLevel.Error);
                sResult = oEx.Message;
            }

            return sResult;
        }

        /// <summary>
        /// Each wrapper below forwards its operation name and its arguments, in order, to
        /// MakeMilleCalendarCall, so the argument positions must match the indexes its switch
        /// reads.
        /// </summary>
        public string ListaAmbulatori(string sUserID)
        {
            string sMethodName = "ListaAmbulatori";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID);
            }

            return sResult;
        }

        /// <summary>
        /// sSurgeryID travels as aParams[1], which the dispatcher names sNoteBookID and passes on
        /// as the surgery whose agendas are listed.
        /// </summary>
        public string ListaAgendePerAmbulatorio(string sUserID, string sSurgeryID)
        {
            string sMethodName = "ListaAgendePerAmbulatorio";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sSurgeryID);
            }

            return sResult;
        }

        /// <summary>
        /// Returns an empty string when no practitioner id can be resolved for the user.
        /// </summary>
        public string ListaAgendePerMedico(string sUserID)
        {
            string sMethodName = "ListaAgendePerMedico";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID);
            }

            return sResult;
        }

        /// <summary>
        /// sNoteBookID becomes aParams[1]; no date or body is needed.
        /// </summary>
        public string DettagliAgenda(string sUserID, string sNoteBookID)
        {
            string sMethodName = "DettagliAgenda";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID);
            }

            return sResult;
        }

        /// <summary>
        /// Same shape as DettagliAgenda, with only the user id and the notebook id.
        /// </summary>
        public string PartecipantiAgenda(string sUserID, string sNoteBookID)
        {
            string sMethodName = "PartecipantiAgenda";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID);
            }

            return sResult;
        }

        /// <summary>
        /// sDate becomes aParams[2] and reaches the service as text; no parsing or validation
        /// happens on this side.
        /// </summary>
        public string DistribuzioneAppuntamentiPerAgenda(string sUserID, string sNoteBookID, string sDate)
        {
            string sMethodName = "DistribuzioneAppuntamentiPerAgenda";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sDate);
            }

            return sResult;
        }

        /// <summary>
        /// Same positions as DistribuzioneAppuntamentiPerAgenda: the notebook id and then the date.
        /// </summary>
        public string DistribuzioneNotePerAgenda(string sUserID, string sNoteBookID, string sDate)
        {
            string sMethodName = "DistribuzioneNotePerAgenda";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sDate);
            }

            return sResult;
        }

        /// <summary>
        /// The date goes out as aParams[2], exactly as it was received.
        /// </summary>
        public string DistribuzioneSlotPerAgenda(string sUserID, string sNoteBookID, string sDate)
        {
            string sMethodName = "DistribuzioneSlotPerAgenda";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sDate);
            }

            return sResult;
        }

        /// <summary>
        /// Unlike the other per-date calls, the dispatcher adds the practitioner id to this one.
        /// </summary>
        public string ListaSlotAgendaPerGiorno(string sUserID, string sNoteBookID, string sDate)
        {
            string sMethodName = "ListaSlotAgendaPerGiorno";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sDate);
            }

            return sResult;
        }

        /// <summary>
        /// sBookingXML is forwarded unchanged as aParams[2].
        /// </summary>
        public string AggiungiAppuntamento(string sUserID, string sNoteBookID, string sBookingXML)
        {
            string sMethodName = "AggiungiAppuntamento";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sBookingXML);
            }

            return sResult;
        }

        /// <summary>
        /// sBookingID goes out as aParams[2].
        /// </summary>
        public string EliminaAppuntamento(string sUserID, string sNoteBookID, string sBookingID)
        {
            string sMethodName = "EliminaAppuntamento";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sBookingID);
            }

            return sResult;
        }

        /// <summary>
        /// The modified booking XML is forwarded unchanged as aParams[2].
        /// </summary>
        public string ModificaAppuntamento(string sUserID, string sNoteBookID, string sBookingXML)
        {
            string sMethodName = "ModificaAppuntamento";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sBookingXML);
            }

            return sResult;
        }

        /// <summary>
        /// The dispatcher adds the practitioner id and the cached fiscal code to this call, which
        /// the plain AggiungiAppuntamento does not send.
        /// </summary>
        public string AggiungiAppuntamentoFuoriOrario(string sUserID, string sNoteBookID, string sBookingXML)
        {
            string sMethodName = "AggiungiAppuntamentoFuoriOrario";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sBookingXML);
            }

            return sResult;
        }

        /// <summary>
        /// sAppointmentID becomes aParams[2]; the service reply, expected to hold the visit URL, is
        /// returned as received.
        /// </summary>
        public string URLTelevisita(string sUserID, string sNoteBookID, string sAppointmentID)
        {
            string sMethodName = "URLTelevisita";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sAppointmentID);
            }

            return sResult;
        }

        /// <summary>
        /// The date is passed as aParams[2].
        /// </summary>
        public string LeggiNotaDelGiorno(string sUserID, string sNoteBookID, string sDate)
        {
            string sMethodName = "LeggiNotaDelGiorno";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sDate);
            }

            return sResult;
        }

        /// <summary>
        /// Two trailing values: the date as aParams[2] and the annotation text as aParams[3].
        /// </summary>
        public string AggiungiNotaDelGiorno(string sUserID, string sNoteBookID, string sDate, string sAnnotation)
        {
            string sMethodName = "AggiungiNotaDelGiorno";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sDate, sAnnotation);
            }

            return sResult;
        }

        /// <summary>
        /// sAnnotationID becomes aParams[2].
        /// </summary>
        public string EliminaNotaDelGiorno(string sUserID, string sNoteBookID, string sAnnotationID)
        {
            string sMethodName = "EliminaNotaDelGiorno";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sAnnotationID);
            }

            return sResult;
        }

        /// <summary>
        /// The annotation id and the new text become aParams[2] and aParams[3].
        /// </summary>
        public string ModificaNotaDelGiorno(string sUserID, string sNoteBookID, string sAnnotationID, string sAnnotation)
        {
            string sMethodName = "ModificaNotaDelGiorno";

            string sResult = "";

            if (sResult == "")
            {
                sResult = MakeMilleCalendarCall(sMethodName, sUserID, sNoteBookID, sAnnotationID, sAnnotation);
            }

            return sResult;
        }

        /// <summary>
        /// Picks at most one message to show. It loads the cached messages for sUserID, keeps those
        /// whose ShowOn list names sOperation and whose Recipient fits the self-or-other case, and
        /// returns the XML of the kept message with the greatest ID. With
        /// abilita_messaggi_agende_cloud set to no, in any letter case, it returns an empty string
        /// without loading any messages.
        /// </summary>
        public string ElencoMessaggiCloud(string sUserID, string sUserIDEmbodied, string sOperation)
        {
            //sUserID is the lDoctorId param on ReBuildCalAuth (the doctor millehealtbook to whom the token is to refer)
            //sUserIDEmbodied is the sOmsidUser param on ReBuildCalAuth (the doctor millehealtbook who is working on behalf of)

            //in summary when a doctor uses the token of the other doctor we must check against the sender type of
            //the message that is about to be shown. if we don't check this doctor could receive a message
            //addressed to the other one (which is useful and appropriate for him but not for us)
            //otherwise, if the doctors are the same no check is necessary

            MilleCalendar_Service.oSalutePersonale = this;

            //sOperation = AgendaStart / AccessStart / NewAppointment / NewNoteDay

            string sMethodName = "ElencoMessaggiCloud";

            string sResult = "";

            string sAbilitaMessaggi = (string) DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "abilita_messaggi_agende_cloud");

            // Any other value, including a missing setting, leaves messages enabled.
            bool bAbilitaMessaggi = !"no".Equals(sAbilitaMessaggi, StringComparison.OrdinalIgnoreCase);

            bool bMessaggioDaMostrare = false;

            if (sResult == "")
            {
                if (bAbilitaMessaggi)
                {
                    List<string> oListaXML = GetCalendarMessages(sUserID);

                    string sMsgID = "";

                    LogLine(sMethodName + " ricevuti " + oListaXML.Count.ToString() + " messaggi. Ricerca '" + sOperation + "' - " + sUserID + " vs " + sUserIDEmbodied, DebugLevel.Info);

                    int iTmp = 0;

                    // This first pass only logs each raw message, with line breaks and tabs
                    // removed; selection happens in the second pass.
                    foreach (string sTmpXML in oListaXML)
                    {
                        iTmp++;

                        LogLine(string.Format("{0} messaggio {1} / {2} :'{3}'", sMethodName, iTmp, oListaXML.Count, sTmpXML.Replace("\r", "").Replace("\n", "").Replace("\t", "")), DebugLevel.Info);
                    }

                    iTmp = 0;

                    foreach (string sXML in oListaXML)
                    {
                        iTmp++;

                        bMessaggioDaMostrare = false;

                        // Entries starting with MESSAGGIO are skipped without being parsed or
                        // logged, so only XML entries can be selected.
                        if (!sXML.StartsWith("MESSAGGIO"))
                        {
                            MessageBean oMessageBean = GetMessageFromXML(sXML);

                            if (oMessageBean != null)
                            {
                                LogLine(sMethodName + " messaggio di tipo '" + oMessageBean.ShowOn + "', destinato a '" + oMessageBean.Recipient + "'", DebugLevel.Info);

                                // ShowOn is a pipe-separated list, and wrapping both sides in
                                // pipes matches whole tokens only. ShowOn AgendaStart|NewNoteDay
                                // matches the operation NewNoteDay, but an operation named Note
                                // would not match.
                                if (("|" + oMessageBean.ShowOn + "|").Contains("|" + sOperation + "|"))
                                {
                                    // An empty sUserIDEmbodied counts as the doctor acting for
                                    // himself; a null Recipient fits both cases.
                                    if (sUserID.Equals(sUserIDEmbodied) || sUserIDEmbodied.Equals(""))
                                    {
                                        bMessaggioDaMostrare = (oMessageBean.Recipient == null || oMessageBean.Recipient == "self");
                                    }
                                    else
                                    {
                                        bMessaggioDaMostrare = (oMessageBean.Recipient == null || oMessageBean.Recipient == "other");
                                    }
                                }
                            }
                            else
                            {
                                LogLine(string.Format("{0} ATTENZIONE: messaggio non valido: {1} / {2}", sMethodName, iTmp, oListaXML.Count), DebugLevel.Info);
                            }

                            if (bMessaggioDaMostrare)
                            {
                                LogLine(string.Format("{0} possibile messaggio da mostrare: {1} / {2}", sMethodName, iTmp, oListaXML.Count), DebugLevel.Info);

                                if (sMsgID == "")
                                {
                                    sMsgID = oMessageBean.ID;
                                    sResult = sXML;
                                }
                                else
                                {
                                    // IDs are compared as strings with string.Compare, not as
                                    // numbers. With the IDs 9 and 10, 9 sorts higher and wins.
                                    if (string.Compare(oMessageBean.ID, sMsgID) > 0)
                                    {
                                        sMsgID = oMessageBean.ID;
                                        sResult = sXML;
                                    }
                                }
                            }
                            else
                            {
                                LogLine(string.Format("{0} messaggio scartato: {1} / {2}", sMethodName, iTmp, oListaXML.Count), DebugLevel.Info);
                            }
                        }
                    }
                }
                else
                {
                    sResult = "";
                }
            }

            LogLine(sMethodName + " messaggio che verrà mostrato: '" + sResult + "'", DebugLevel.Info);

            return sResult;
        }

        /// <summary>
        /// The special user id gets a fixed organization id. For any other user the dev_debug
        /// FHIR_OrganizationID setting wins, and only without it is the organization read from the
        /// local database, which gives an empty string on error.
        /// </summary>
        private string GetOrganization(string sUserID)
        {
            string sOrganization = "";

            string sFHIR_OrganizationID = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("dev_debug", "FHIR_OrganizationID");

            if (sUserID.Equals("DEMO_3Qx"))
            {
                sOrganization = "31ce3d6a-0f6a-49b8-8ce8-904878831434";

                LogLine("UserID speciale (" + sUserID + ") rilevato: ID Organization FHIR settato a: " + sOrganization, DebugLevel.Info);
            }
            else
            {
                if (!string.IsNullOrEmpty(sFHIR_OrganizationID))
                {
                    sOrganization = sFHIR_OrganizationID;
                }
                else
                {
                    sOrganization = GetLocalOrganization(sUserID);

                    LogLine("UserID " + sUserID + ": ID Organization FHIR: " + sOrganization, DebugLevel.Info);
                }
            }

            return sOrganization;
        }

        /// <summary>
        /// Uses the same precedence as GetOrganization: the special user id, then the dev_debug
        /// override, then the id read from the user's JWT by GetDoctorId, which rethrows lookup
        /// errors.
        /// </summary>
        private string GetFHIRIDFromUserID_old(string sUserID)
        {
            string sFhirID = "";

            string sFHIR_PractitionerID = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("dev_debug", "FHIR_PractitionerID");

            if (sUserID.Equals("DEMO_3Qx"))
            {
                sFhirID = "1aaafc88-e256-4053-ae66-62da870659e8";

                LogLine("UserID speciale rilevato: ID Practitioner FHIR settato a: " + sFhirID, DebugLevel.Info);
            }
            else
            {
                if (!string.IsNullOrEmpty(sFHIR_PractitionerID))
                {
                    sFhirID = sFHIR_PractitionerID;
                }
                else
                {
                    sFhirID = GetDoctorId(sUserID);

                    LogLine("UserID " + sUserID + ": ID Practitioner FHIR: " + sFhirID, DebugLevel.Info);
                }
            }

            return sFhirID;
        }
        #endregion

        #endregion

        /// <summary>
        /// Reads the fiscal code from the cache only and never queries the database, so a user not
        /// cached yet gives an empty string.
        /// </summary>
        private string GetCFFromUserID(string sUserID)
        {
            string sCF = "";


            if (CFbyUserid != null && CFbyUserid.ContainsKey(sUserID))
            {
                sCF = CFbyUserid[sUserID];
            }

            return sCF;
        }

        #endregion

        #region Generic methods

        /// <summary>
        /// Initializes the shared logger on first use and prefixes every line with MCS; a level
        /// outside the five enum values writes nothing.
        /// </summary>
        public void LogLine(string sLine, DebugLevel oLevel)
        {
            if (Logger == null) InitLog();

            switch (oLevel)
            {
                case DebugLevel.Info:
                    Logger.Info("MCS - " + sLine);
                    break;

                case DebugLevel.Debug:
                    Logger.Debug("MCS - " + sLine);
                    break;

                case DebugLevel.Warning:
                    Logger.Warn("MCS - " + sLine);
                    break;

                case DebugLevel.Error:
                    Logger.Error("MCS - " + sLine);
                    break;

                case DebugLevel.Fatal:
                    Logger.Fatal("MCS - " + sLine);
                    break;
            }
        }

        #region Legacy methods

        /// <summary>
        /// Restituisce la lista degli appuntamenti dell'agenda
        /// </summary>
        /// <param name="sUserID"></param>
        /// <returns></returns>
        private string ListaAppuntamentiPerAgenda(string sUserID, string sNoteBookID, string sDate)
        {
            string sMethodName = "ListaAppuntamentiPerAgenda";

            string sAccessToken = GetJwtTokenByUserid(sUserID);

            string sRes = MilleCalendar_Service.ListaAppuntamentiPerAgenda(sAccessToken, sNoteBookID, sDate);

            string sFormatString = "Ricevuta chiamata " + sMethodName + " per conto di " + sUserID + "\r\nToken: " + sAccessToken + "\r\nResponse: " + sRes;

            return sFormatString;
        }

        /// <summary>
        /// Four-argument overload that passes the surgery and notebook ids separately to the
        /// service. Like the method above, it returns the formatted diagnostic text instead of the
        /// raw reply.
        /// </summary>
        private string AggiungiAppuntamento(string sUserID, string sSurgeryID, string sNoteBookID, string sXML)
        {
            string sMethodName = "AggiungiAppuntamento";

            string sAccessToken = GetJwtTokenByUserid(sUserID);

            string sRes = MilleCalendar_Service.AggiungiAppuntamento(sAccessToken, sSurgeryID, sNoteBookID, sXML);

            string sFormatString = "Ricevuta chiamata " + sMethodName + " per conto di " + sUserID + "\r\nToken: " + sAccessToken + "\r\nResponse: " + sRes;

            return sFormatString;
        }

        #endregion


        #endregion

        #region Class methods

        /// <summary>
        /// Base URL from whichever constructor ran last, since the backing field is static.
        /// </summary>
        public string Url
        {
            get
            {
                return _url;
            }
        }

        public string SiteUrl
        {
            get
            {
                return _siteUrl;
            }
        }

        /// <summary>
        /// Value from GenericUtility.GetTimeout(), or 15000 before any constructor has run.
        /// </summary>
        public int Timeout
        {
            get
            {
                return _timeout;
            }
        }

        /// <summary>
        /// The setter replaces the shared dictionary for every instance; a null value is tolerated
        /// because GetMMGAuthenticationByAzureAccount recreates the dictionary when it finds it
        /// null.
        /// </summary>
        public Dictionary<string, MMGAuthentication> MmgAuthList
        {
            get
            {
                return _mmgAuthList;
            }
            set
            {
                _mmgAuthList = value;
            }
        }

        /// <summary>
        /// The constructor used by the host. It loads the doctors with the service active and wires
        /// up the background check. The other constructors leave _utenteFromNorvatec and the worker
        /// unset, so SegnalaPendenzeEX needs this one.
        /// </summary>
        public SalutePersonale(DBConnectionParams dBConnectionParams, Elvetia.Millewin.Contract.IMillewin dataManager)
        {
            _connectionParams = dBConnectionParams;
            _utenteFromNorvatec = (Beans.User)dataManager.User;
            DAO.Millewin.ManagerProxy.InitMW();
            _proxy = HealthBook.Utility.GenericUtility.GetProxy(_connectionParams);
            _url = GetUrl();
            _siteUrl = GetSiteUrl();
            _timeout = HealthBook.Utility.GenericUtility.GetTimeout();
            // Reads both _connectionParams and _utenteFromNorvatec, so it has to follow the
            // assignments above.
            LoadUserWithMBAttivo();
            // The worker's handlers read _userWithPridaDexAttivo and write the shared result flag,
            // so the list is loaded before the worker exists.
            background_CheckPending = new System.ComponentModel.BackgroundWorker();
            background_CheckPending.DoWork += background_CheckPending_DoWork;
            background_CheckPending.RunWorkerCompleted += background_CheckPending_RunWorkerCompleted;
        }

        /// <summary>
        /// Used when no parameters are supplied: it reads the connection parameters from the DSN
        /// string and then makes sure the message table exists. Failures in the setup block are
        /// logged and rethrown, so construction fails; a failure inside CheckMessageTable itself is
        /// only logged.
        /// </summary>
        public SalutePersonale()
        {
            if (Logger == null) InitLog();
            _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            try
            {
                _proxy = HealthBook.Utility.GenericUtility.GetProxy(_connectionParams);
                _url = GetUrl();
                _siteUrl = GetSiteUrl();
                _timeout = HealthBook.Utility.GenericUtility.GetTimeout();
                CheckMessageTable();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }
        /// <summary>
        /// Sets only connection-derived state: no user is loaded and no worker is created.
        /// </summary>
        public SalutePersonale(DBConnectionParams dBConnectionParams)
        {
            if (Logger == null) InitLog();
            _connectionParams = dBConnectionParams;
            _proxy = HealthBook.Utility.GenericUtility.GetProxy(_connectionParams);
            _url = GetUrl();
            _siteUrl = GetSiteUrl();
            _timeout = HealthBook.Utility.GenericUtility.GetTimeout();
        }

        /// <summary>
        /// A treating doctor lists only himself, and only when his service is active. Any other
        /// user type lists the user ids, found by fiscal code, of each associated holder whose
        /// service is active. Any exception stops the loop and keeps only the ids added before it.
        /// </summary>
        private void LoadUserWithMBAttivo()
        {
            _userWithPridaDexAttivo = new List<string>();
            try
            {
                if (_utenteFromNorvatec.Tipo == TipoUtente.MEDICO_CURANTE)
                {
                    if (GenericUtility.IsPridaDexAttivo(_utenteFromNorvatec.IdMw.IdStr, _connectionParams))
                    {
                        _userWithPridaDexAttivo.Add(_utenteFromNorvatec.IdMw.IdStr);
                    }
                }
                else
                {
                    foreach (string cfMedico in _utenteFromNorvatec.TitolariAssociati)
                    {
                            using (UserAdapter ua_masterData = new UserAdapter(_connectionParams))
                            {
                                string userid = ua_masterData.GetUserFromCF(cfMedico).IdMw.IdStr;
                                if (GenericUtility.IsPridaDexAttivo(userid, _connectionParams))
                                {
                                    _userWithPridaDexAttivo.Add(userid);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

        /// <summary>
        /// On error the previous shared flag is kept and the error is logged; otherwise the
        /// worker's boolean result replaces it.
        /// </summary>
        private void background_CheckPending_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
           
            if (e.Error != null)
            {
                Logger.Error(e.Error);
            }
            else
                _result_almeno_una_pendenza = (bool)e.Result;
        }

        /// <summary>
        /// Runs on a worker thread; the boolean travels back through e.Result to the completion
        /// handler.
        /// </summary>
        private void background_CheckPending_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            e.Result = Thread_CheckPendingRequest_Function();
        }

        /// <summary>
        /// Posts a SALUTE_PERSONALE_START rule to the host bus with a 5000 timeout and does not
        /// read the reply. Every error, including one from logging setup, is swallowed.
        /// </summary>
        public void Start(string Username, string Password, string Ruolo, string idPaziente)
        {
            try
            {
                // Clearing this cache makes GetCalendarMessages rebuild each user's list on its
                // next call, picking up new licence and local messages.
                if (_mmgCalendarMessages != null)
                    _mmgCalendarMessages.Clear();

                if (Logger == null) InitLog();

                Newtonsoft.Json.Linq.JObject jObj = new Newtonsoft.Json.Linq.JObject();
                // The patient id is JSON-serialized before being stored, so the value 42 is stored
                // as the JSON string "42" with its quotes, and the whole object is serialized
                // again inside the rule.
                jObj.Add("_idPaziente", Newtonsoft.Json.JsonConvert.SerializeObject(idPaziente));

                Elvetia.NORVATEC.Contract.RGRegoleFuncProt regole = new Elvetia.NORVATEC.Contract.RGRegoleFuncProt("SALUTE_PERSONALE_START", true);
                regole.AddParamByRef(jObj.ToString());
                string paramjson = Newtonsoft.Json.JsonConvert.SerializeObject(regole);
                restCaller(paramjson, 5000);

            }
            catch
            {
            }


        }

        /// <summary>
        /// A non-empty pridadex_urltest region setting replaces the built-in API URL.
        /// </summary>
        private static string GetUrl()
        {
            string url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_urltest");
            if (string.IsNullOrEmpty(url))
            {
                url = PRIDADEX_URL;
            }
            return url;
        }

        /// <summary>
        /// A non-empty pridadexsite_urltest region setting replaces the built-in site URL.
        /// </summary>
        private string GetSiteUrl()
        {
            string url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadexsite_urltest");
            if (string.IsNullOrEmpty(url))
            {
                url = PRIDADEXSITE_URL;
            }
            return url;
        }

        /// <summary>
        /// Posts JSON with a __tiny_sessid session cookie and the given timeout, and returns the
        /// reply body as text. Both catch blocks rethrow, so every failure reaches the caller.
        /// </summary>
        private string restCaller(string param, int iTimeout)
        {
            string sTxt = string.Empty;
            // The path is appended to the host bus address (HostBusSettings.Url, setting HostBusUrl).
            string requestUrl = "/bs/osm/Func.do?";

            try
            {
                string defaultBaseUrl = HostBusSettings.Url;
                requestUrl = defaultBaseUrl + requestUrl;
                object value = Guid.Empty;
                Cookie sessCookie = new Cookie("__tiny_sessid", value.ToString());

                BReq request = new BReq();
                sTxt = request.HttpPost(requestUrl, param, "application/json", "", sessCookie, iTimeout);


            }
            catch (TimeoutException e)
            {
                throw e;
            }

            catch (Exception e)
            {
                throw e;
            }

            return sTxt;
        }

        /// <summary>
        /// Asks the host bus to evaluate the SALUTE_PERSONALE_SEGNALA_PENDENZE rule and reads a
        /// boolean from RetValue of the reply, which is deserialized into the same rule type. A
        /// transport error, a reply that does not deserialize, or a RetValue that Convert.ToBoolean
        /// rejects all give false.
        /// </summary>
        public bool SegnalaPendenze(
            string Username, 
            string Password, 
            string CodiceFiscale, 
            string Cognome, 
            string Nome, 
            string CAP, 
            string Provincia, 
            string Asl, 
            string CodiceRegione)
        {

            bool retValue = false;
            try
            {
                if (Logger == null) InitLog();
                var regole = new Elvetia.NORVATEC.Contract.RGRegoleFuncProt("SALUTE_PERSONALE_SEGNALA_PENDENZE");
                var paramjson = Newtonsoft.Json.JsonConvert.SerializeObject(regole);
                regole = Newtonsoft.Json.JsonConvert.DeserializeObject<Elvetia.NORVATEC.Contract.RGRegoleFuncProt>(restCaller(paramjson, 5000));
                Logger.Debug("segnala pendenze esito: " + regole.RetValue);
                retValue = Convert.ToBoolean(regole.RetValue);
            }

            catch (Exception e)
            {
                Logger.Error("segnala pendenze restCaller error: " + e.Message);
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Decides whether the UI should flag pending requests while keeping network work low. It
        /// returns the cached shared flag when timed checks are off or the connection probe failed,
        /// false when no user has the service active, and true when no authentication can be built.
        /// Otherwise it fixes the check interval, answers from the monitor form's counters while
        /// inside the interval, and past it restarts the timer and launches the background check
        /// when no monitor form is available. Exceptions are logged and the cached flag is
        /// returned.
        /// </summary>
        public bool SegnalaPendenzeEX(string Username, string Password, string CodiceFiscale, frmMonitorSalutePersonale monitorSalutePersonale)
        {
            MMGAuthentication _mmgAuth = null;

            if (Logger == null) InitLog();

            // With the interval already fixed at 0 no further work is done; the last stored result
            // is returned.
            if (controllo_ciclico_verificato && pendenze_controllo_ciclico == 0)
                return _result_almeno_una_pendenza;

            if (verifica_connettivita)
            {
                verifica_connettivita = false;

                ConnectionAvailable = isConnectionAvailable(_url);
            }

            if (!ConnectionAvailable)
            {
                return _result_almeno_una_pendenza;
            }

            if (_userWithPridaDexAttivo.Count == 0)
            {
                _result_almeno_una_pendenza = false;
                return _result_almeno_una_pendenza;
            }
            
            // Uses the logged user's own authentication even for assistants; the per-doctor tokens
            // are obtained later by the background check.
            _mmgAuth = GetMMGAuthenticationByAzureAccount(_utenteFromNorvatec.IdMw.IdStr);

            // A missing authentication is reported as pending, and the shared flag stays true
            // until a later check replaces it.
            if (_mmgAuth == null)
            {
                _result_almeno_una_pendenza = true;
                return _result_almeno_una_pendenza;
            }

            try
            {
               
                // Assistants and nurses take their interval from
                // GenericUtility.GetIntervalloCheckPerSegretaria, which is read again on every
                // call that gets this far.
                if (_utenteFromNorvatec.Tipo == TipoUtente.ASSISTENTE ||
                _utenteFromNorvatec.Tipo == TipoUtente.INFERMIERE
                )
                
                {
                    pendenze_controllo_ciclico = GenericUtility.GetIntervalloCheckPerSegretaria();
                    controllo_ciclico_verificato = true;
                }
                else
                {

                    // Doctors fetch their permissions only once; after that the interval is fixed
                    // for this instance.
                    if (!controllo_ciclico_verificato)
                    {
                        DoctorDto2 oDoctorDto;
                        try
                        {
                            oDoctorDto = GetDoctor(_utenteFromNorvatec.IdMw.IdStr, _mmgAuth);
                        }
                        catch (Exception ex)
                        {
                            // A not-authorized reply marks the check as settled while
                            // pendenze_controllo_ciclico stays 0, so later calls return the cached
                            // flag at once; the rethrow lands in the outer catch.
                            if (ex.Message.ToLower().Contains("non autorizzato"))
                            {
                                controllo_ciclico_verificato = true;
                            }

                            throw;
                        }

                        // The first granted permission in this order sets the interval in seconds:
                        // CICLO30, CICLO60, CICLO300 and CICLO600 all give 600, CICLO900 gives 900
                        // and CICLO1200 gives 1200. With none of them the interval is 0 and the
                        // timed check is off.
                        if (HealthBook.Utility.GenericUtility.PermessoConcesso(oDoctorDto.Permessi, "CICLO30"))
                        {
                            pendenze_controllo_ciclico = 600;
                            Logger.Debug("PridaDex: verifica pendenze ogni 10 minuti");
                        }
                        else if (HealthBook.Utility.GenericUtility.PermessoConcesso(oDoctorDto.Permessi, "CICLO60"))
                        {
                            pendenze_controllo_ciclico = 600;
                            Logger.Debug("PridaDex: verifica pendenze ogni 10 minuti");
                        }
                        else if (HealthBook.Utility.GenericUtility.PermessoConcesso(oDoctorDto.Permessi, "CICLO300"))
                        {
                            pendenze_controllo_ciclico = 600;
                            Logger.Debug("PridaDex: verifica pendenze ogni 10 minuti");
                        }
                        else if (HealthBook.Utility.GenericUtility.PermessoConcesso(oDoctorDto.Permessi, "CICLO600"))
                        {
                            pendenze_controllo_ciclico = 600;
                            Logger.Debug("PridaDex: verifica pendenze ogni 10 minuti");
                        }
                        else if (HealthBook.Utility.GenericUtility.PermessoConcesso(oDoctorDto.Permessi, "CICLO900"))
                        {
                            pendenze_controllo_ciclico = 900;
                            Logger.Debug("PridaDex: verifica pendenze ogni 15 minuti");
                        }
                        else if (HealthBook.Utility.GenericUtility.PermessoConcesso(oDoctorDto.Permessi, "CICLO1200"))
                        {
                            pendenze_controllo_ciclico = 1200;
                            Logger.Debug("PridaDex: verifica pendenze ogni 20 minuti");
                        }
                        else
                        {
                            pendenze_controllo_ciclico = 0;
                            Logger.Debug("PridaDex: verifica pendenze non attivo (solo su richiesta)");
                        }

                        // AVVIO starts a background check at once, unless one is already running.
                        if (HealthBook.Utility.GenericUtility.PermessoConcesso(oDoctorDto.Permessi, "AVVIO"))
                        {
                            if (!background_CheckPending.IsBusy)
                                background_CheckPending.RunWorkerAsync();
                        }


                        controllo_ciclico_verificato = true;
                    }
                }

                // Returns false, not the cached flag, when the timed check is off.
                if (controllo_ciclico_verificato && pendenze_controllo_ciclico == 0)
                    return false;

                // Inside a window of the interval minus 30 seconds no new check starts. With 600
                // seconds, a call 500 seconds after the last check takes this branch, while a call
                // at 575 seconds falls through.
                if (DateTime.Now.Subtract(lastPendingCheckDate).TotalSeconds <= pendenze_controllo_ciclico - 30)
                {
                    // When the monitor form exists, its per-doctor counters refresh the flag;
                    // otherwise the stored flag is returned unchanged.
                    if (monitorSalutePersonale != null && monitorSalutePersonale.IsHandleCreated)
                    {
                        if (_utenteFromNorvatec.Tipo == TipoUtente.ASSISTENTE ||
                            _utenteFromNorvatec.Tipo == TipoUtente.INFERMIERE)
                            {
                            // The first associated holder with a non-zero count sets the flag and
                            // stops the loop. A counter that throws is skipped and leaves the flag
                            // as the previous holder set it.
                            foreach (string cf_medico in _utenteFromNorvatec.TitolariAssociati)
                            {
                                try
                                {
                                    _result_almeno_una_pendenza = (monitorSalutePersonale.PendenzeTotaliPerMedico(cf_medico) != 0);
                                    if (_result_almeno_una_pendenza)
                                        break;
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }

                        else
                        {
                            try
                            {
                                _result_almeno_una_pendenza = (monitorSalutePersonale.PendenzeTotaliPerMedico(_utenteFromNorvatec.CodiceFiscale) != 0);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }

                    return _result_almeno_una_pendenza;
                }

                // The timer restarts before the worker is launched, so the next window counts from
                // this call even if the background check fails.
                lastPendingCheckDate = System.DateTime.Now;

                // The background check runs only when no usable monitor form exists; with one, the
                // form's counters are used and only the timer restarts.
                if (monitorSalutePersonale == null || !monitorSalutePersonale.IsHandleCreated)
                {
                    if (!background_CheckPending.IsBusy)
                        background_CheckPending.RunWorkerAsync();
                }                   

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Logger.Debug("fine controllo pendenze chiamata h:" + DateTime.Now.ToLongTimeString()); 
            }

        

            return _result_almeno_una_pendenza;
        }


    

        /// <summary>
        /// Runs the network check, on the worker thread when launched by SegnalaPendenzeEX.
        /// Assistants and nurses check each active doctor with a token obtained through their own
        /// Azure account and stop at the first doctor with pending appointments or prescriptions; a
        /// doctor whose check fails is logged and skipped. Other users check their own account.
        /// Errors outside the per-doctor loop are logged and rethrown, and they surface as e.Error
        /// in the completion handler.
        /// </summary>
        public bool Thread_CheckPendingRequest_Function()
        {
            // This local hides the static field of the same name; the value reaches the static
            // field only through the worker's completion handler.
            bool _result_almeno_una_pendenza = false;

            try
            {
                MMGAuthentication _mmgAuth = null;

                if (_utenteFromNorvatec.Tipo == TipoUtente.ASSISTENTE ||
                _utenteFromNorvatec.Tipo == TipoUtente.INFERMIERE
                
                )
                {
                    foreach (string medico in _userWithPridaDexAttivo)
                    {
                        try
                        {
                            // Called for its side effect of filling _mmgAuthForMBList. When it
                            // fails it removes or never adds the entry, so the ContainsKey test
                            // below skips that doctor.
                            GetPridaDexToken_ByMWAzureAccount_ForMBUser(_utenteFromNorvatec.IdMw.IdStr, medico);

                            if (_mmgAuthForMBList.ContainsKey(medico))
                            {
                                _mmgAuth = _mmgAuthForMBList[medico];
                                // Assistants use the stricter test in ControllaPendenze, which
                                // counts only appointments and prescriptions.
                                _result_almeno_una_pendenza = ControllaPendenze(_mmgAuth, true);

                                if (_result_almeno_una_pendenza)
                                    return _result_almeno_una_pendenza;
                            }

                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Controllo pendenze per medico " + medico + ": ");
                            Logger.Error(ex);
                            continue;
                        }

                  
                    }

                }
                else
                {

                    _mmgAuth = GetMMGAuthenticationByAzureAccount(_utenteFromNorvatec.IdMw.IdStr);

                    if (_mmgAuth != null)
                    {
                        // Doctors use the plain test, where any returned summary counts.
                        _result_almeno_una_pendenza = ControllaPendenze(_mmgAuth);
                    }
                }


            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }

            return _result_almeno_una_pendenza;
        }

        /// <summary>
        /// For assistants only summaries with at least one appointment or prescription count; for
        /// anyone else any returned summary means pending work. With the summaries (0 appointments,
        /// 0 prescriptions) and (0, 2) both modes give true. With only the first, an assistant gets
        /// false and anyone else gets true.
        /// </summary>
        private static bool ControllaPendenze(MMGAuthentication _mmgAuth, bool isSegretaria = false)
        {
            MMGCheck mmgCheck = new MMGCheck();
            List<PendingRequestSummaryDto> pendenze = mmgCheck.CheckPendingRequests(_mmgAuth);
            if (isSegretaria)
            {
              return pendenze.FindAll(item => item.Appuntamenti > 0 || item.Prescrizioni > 0).Count> 0;
            }

            return pendenze.Count > 0;
        }


        #region MilleCalendar Methods
        /// <summary>
        /// Returns the Azure token held by the user's cached authentication. It gives an empty
        /// string when there is no authentication or the lookup fails, for example for an unknown
        /// user id.
        /// </summary>
        public string GetJwtTokenByUserid(string userid)
        {
            Logger.Debug("GetJwtTokenByUserid - recupero il token azure per l'utente: " + userid);

            string jwtToken = string.Empty;
            try
            {
                MMGAuthentication _mmgAuth = GetMMGAuthenticationByAzureAccount(userid);
                if (_mmgAuth != null)
                {
                    jwtToken = _mmgAuth.AzureJwtToken;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return jwtToken;

        }

        /// <summary>
        /// Loads the user to get the fiscal code and region, then returns the licence cached under
        /// that fiscal code, or fetches it from the calendar service and caches it. The user is
        /// read from the database on each call, bypassing the user cache. An unknown user or an
        /// empty fiscal code throws, and every exception is logged and rethrown.
        /// </summary>
        public License GetCalendarUserInfo(string userid)
        {
            Logger.Debug("GetCalendarUserInfo: " + userid);
            License oLicense = new License();
            try
            {
                    string cf;
                    string regionCode;
                    Beans.User oUtente;

                using (UserAdapter ua = new UserAdapter(_connectionParams))
                {
                    oUtente = (User)ua.GetUserFromId(new global::Beans.IdMwUser(userid).IdStr);
                    if (oUtente == null)
                        throw new Exception("Utente non trovato: " + userid);
                }
                    cf = oUtente.CodiceFiscale;
                    regionCode = oUtente.CodiceRegione;

                    if (string.IsNullOrEmpty(cf))
                        throw new Exception("Utente non trovato o CF non impostato per id: " + userid);

                    if (_mmgCalendarUserInfo == null)
                        _mmgCalendarUserInfo = new Dictionary<string, License>();

                    if (Logger == null) InitLog();

                    // Licences are cached by fiscal code, so two user ids with the same fiscal
                    // code share one licence.
                    if (_mmgCalendarUserInfo.ContainsKey(cf))
                    {
                        oLicense = _mmgCalendarUserInfo[cf];
                    }
                    else
                    {
                        string sMMGCalendarUrl = HealthBook.Utility.GenericUtility.GetCalendarUrl();

                        // This proxy comes from DAO.MillepatPorting, not from the _proxy field
                        // used for authentication.
                        WebProxy wp = DAO.MillepatPorting.GetProxy(_connectionParams);
                        var mmg = new MMGCalendarInfo(sMMGCalendarUrl, Timeout, wp);
                        oLicense = mmg.GetCalendarUserInfo(cf, regionCode);
                        _mmgCalendarUserInfo.Add(cf, oLicense);
                    } 
                

            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw e;
            }

            return oLicense;

        }

        /// <summary>
        /// Builds the message list once per fiscal code, with the licence message values followed
        /// by the local messages from GetLocalMBMessages, and caches it until Start clears the
        /// cache. When GetCalendarUserInfo or the fiscal-code lookup throws, nothing is cached and
        /// an empty list is returned, so the next call retries. A failure in the local messages
        /// alone still caches the licence messages.
        /// </summary>
        public List<string> GetCalendarMessages(string userid)
        {
            Logger.Debug("GetCalendarMessages: " + userid);
            List<string> oList = new List<string>();
            if (Logger == null) InitLog();
            try
            {
                string cf = GetCFByUserId(userid);
                if (string.IsNullOrEmpty(cf))
                    throw new Exception("Utente non trovato o CF non impostato per id: " + userid);

                if (_mmgCalendarMessages == null)
                    _mmgCalendarMessages = new Dictionary<string, List<string>>();

                if (_mmgCalendarMessages.ContainsKey(cf))
                {
                    oList = _mmgCalendarMessages[cf];
                }
                else
                {
                    License oLicense = this.GetCalendarUserInfo(userid);
                    if (oLicense != null && oLicense.Messages != null)
                    {
                        oList = oLicense.Messages.Select(msg => msg.Value).ToList();
                    }
                    try
                    {
                        oList.AddRange(GetLocalMBMessages(userid));
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Errore durante la gestione dei messaggi per: vecchia utenza milleboook; presenza token");
                        Logger.Error(e);
                    }
                    _mmgCalendarMessages.Add(cf, oList);
                }


            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return oList;
        }

        /// <summary>
        /// Adds at most one group of database messages for the user's region, describing the
        /// account state. NO_RECUPERO_UTENZA is added for a treating doctor who has no account for
        /// the fiscal code but does have a doctor record found by fiscal code. RECUPERO_UTENZA is
        /// added when fetching the token fails with PWD_EXPIRED. SEQUENZA_ACCESSO_ERRATA is added
        /// when an account exists but no token can be obtained on this machine; any other token
        /// error leaves the token empty and so also leads to this case.
        /// </summary>
        private List<string> GetLocalMBMessages(string userid)
        {
            List<string> result = new List<global::System.String>();
            Logger.Debug("Aggiungo messaggi locali per l'utente: " + userid);
            User oUtente = GetUtenteByUserId(userid);
            using (global::DAO_BASE.SSOAccountManager ssoAM = new global::DAO_BASE.SSOAccountManager(oUtente.IdMw.IdStr))
            {
                MMGAuthentication _mmgAuth = new MMGAuthentication(_url, oUtente, Timeout, _proxy);

                //se l'utente è di tipo medico e presente nella tabella SettingsMillec2min (utenza locale) preparo il messaggio di recupero utenza milleboook
                if (!GenericUtility.ExistAccountForCF(_userExistence, oUtente.CodiceFiscale, _proxy))
                {
                    if (oUtente.Tipo == TipoUtente.MEDICO_CURANTE)
                    {
                        Logger.Debug("verifico se è un utente pridaDex vecchio tipo");
                        // Without a doctor record for the fiscal code nothing is added for this
                        // user.
                        if (_mmgAuth.GetDoctorByCf(oUtente.CodiceFiscale) != null)
                        {
                            Logger.Debug(userid + " è un utente PridaDex di vecchio tipo, recupero il messaggio dal db");


                            using (MwMessagesManager mm = new MwMessagesManager(_connectionParams))
                            {

                                result.AddRange(mm.GetActiveMessage(MwMessagesManager.MsgType.NO_RECUPERO_UTENZA, oUtente.CodiceRegione));
                            }
                        }
                    }

                }
                else
                {
                    Logger.Debug("verifico disponibilità del token");
                    string jwtToken = string.Empty;
                    bool pwd_scaduta = false;
                    try
                    {
                        // With SSO_attiva set to yes the token comes from the session; otherwise
                        // it is requested silently through the account manager for this user.
                        jwtToken = "yes".Equals((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "SSO_attiva")) ? global::Utility.MW_SessionParams.GetSSOToken(true) : ssoAM.GetAccessTokenSilent();

                    }
                    catch (System.Exception ex)
                    {
                        if (ex.Message.Equals("PWD_EXPIRED"))
                        {
                            pwd_scaduta = true;
                        }
                    }
                    if (pwd_scaduta)
                    {
                        Logger.Debug("token non recuperabile per PWD scaduta per " + userid);
                        using (MwMessagesManager mm = new MwMessagesManager(_connectionParams))
                        {
                            result.AddRange(mm.GetActiveMessage(MwMessagesManager.MsgType.RECUPERO_UTENZA, oUtente.CodiceRegione));
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(jwtToken))
                        {
                            Logger.Debug("su questa postazione non è disponibile il token per " + userid);
                            using (MwMessagesManager mm = new MwMessagesManager(_connectionParams))
                            {
                                result.AddRange(mm.GetActiveMessage(MwMessagesManager.MsgType.SEQUENZA_ACCESSO_ERRATA, oUtente.CodiceRegione));
                            }
                        }
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Fills the fiscal-code cache from the user record on a miss. An unknown user throws from
        /// GetUtenteByUserId and nothing is cached, while a user without a fiscal code is cached
        /// with that value as it is.
        /// </summary>
        private static string GetCFByUserId(string userid)
        {
            string cf = string.Empty;
            if (CFbyUserid == null)
                CFbyUserid = new Dictionary<string, string>();

            if (CFbyUserid.ContainsKey(userid))
            {
                cf = CFbyUserid[userid];
            }
            else
            {
                global::Beans.User user = GetUtenteByUserId(userid);
                CFbyUserid.Add(userid, user.CodiceFiscale);
                cf = CFbyUserid[userid];

            }

            return cf;
        }

        /// <summary>
        /// On a cache miss the user is loaded by id through a fresh UserAdapter, and an unknown id
        /// throws, so callers get an exception rather than null.
        /// </summary>
        private static User GetUtenteByUserId(string userid)
        {
            if (UtentibyUserid == null)
                UtentibyUserid = new Dictionary<string, User>();

            User oUtente;

            if (UtentibyUserid.ContainsKey(userid))
            {
                oUtente = UtentibyUserid[userid];
            }
            else
            {
                using (UserAdapter ua = new UserAdapter(_connectionParams))
                {
                    oUtente = (User)ua.GetUserFromId(new global::Beans.IdMwUser(userid).IdStr);
                    if (oUtente == null)
                        throw new Exception("Utente non trovato: " + userid);
                    UtentibyUserid.Add(userid, oUtente);
                }
            }

            return oUtente;
        }

        /// <summary>
        /// Returns the doctor record cached by fiscal code, or fetches it with
        /// GenericUtility.GetDoctorAndManageOrganization using the supplied authentication and
        /// caches it. Errors are logged and rethrown, and SegnalaPendenzeEX relies on the rethrow
        /// to detect a not-authorized reply.
        /// </summary>
        public DoctorDto2 GetDoctor(string userid, MMGAuthentication mmgAuth)
        {
            User oUtente;
            DoctorDto2 oDoctorDto = null;

            try
            {
                string cf = GetCFByUserId(userid);

                if (_mmgDoctorsDto == null)
                    _mmgDoctorsDto = new Dictionary<string, DoctorDto2>();

                if (_mmgDoctorsDto.ContainsKey(cf))
                {
                    oDoctorDto = _mmgDoctorsDto[cf];
                }
                else
                {
                    oUtente = GetUtenteByUserId(userid);
                    oDoctorDto = GenericUtility.GetDoctorAndManageOrganization(oUtente, _connectionParams, mmgAuth);
                    // The key is the user's fiscal code, the same value GetCFByUserId returned
                    // above, so later lookups find this entry.
                    _mmgDoctorsDto.Add(oUtente.CodiceFiscale, oDoctorDto);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw e;
            }

            return oDoctorDto;
        }

        /// <summary>
        /// Decodes the practitioner id from the user's Azure token; an empty token is passed to
        /// GetDoctorIdFromToken as it is, and errors are logged and rethrown.
        /// </summary>
        public string GetDoctorId(string userid)
        {
            Logger.Debug("GetDoctorId: " + userid);
            string doctorid = string.Empty;
            try
            {

                doctorid = GenericUtility.GetDoctorIdFromToken(GetJwtTokenByUserid(userid));

            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw e;
            }
            return doctorid;
        }

        /// <summary>
        /// Reads the organization from the local database; errors are logged and give an empty
        /// string.
        /// </summary>
        public string GetLocalOrganization(string userid)
        {
            Logger.Debug("GetLocalOrganization: " + userid);
            string organization = string.Empty;
            try
            {           
                using (MilleDbStorage dbStorage = new MilleDbStorage(_connectionParams))
                {
                    organization = dbStorage.getOrganization();
                }

            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return organization;
        }
        #endregion

        /// <summary>
        /// Only loads the user and throws when the id is unknown; nothing is stored.
        /// </summary>
        public void SetAgenda(string userid)
        {

            //utente milleCalendar può essere: medico curante (1), assistente(3)
            User oUtente = null;

            using (UserAdapter ua = new UserAdapter(_connectionParams))
            {
                oUtente = (User)ua.GetUserFromId(new global::Beans.IdMwUser(userid).IdStr);
                if (oUtente == null)
                    throw new Exception("Utente non trovato: " + userid);
            }
        }

        /// <summary>
        /// Creates the message table when it is missing; failures are logged but not rethrown, so
        /// the caller continues.
        /// </summary>
        private void CheckMessageTable()
        {
            try
            {
                using (MwMessagesManager mm = new MwMessagesManager(_connectionParams))
                {
                    mm.CreateIfNotExists();
                }
            }
            catch (Exception e)
            {
                Logger.Error("Errore durante la creazione della tabella MwMessages!!!");
                Logger.Error(e);
            }
        }

        #region

        /// <summary>
        /// Stores the id on this instance only.
        /// </summary>
        public void SetCalendarLoggedUserId(string userid)
        {
            Logger.Debug("SetCalendarLoggedUserId: " + userid);
            _calendarLoggedUserId = userid;
        }

        /// <summary>
        /// Looks up the user, throwing for an unknown id, then returns the authentication cached
        /// under the fiscal code or builds one with GenericUtility.GetAuthentication from the
        /// shared URL, timeout and proxy. Whatever that call returns is cached, null included, so a
        /// caller testing for null sees the same outcome on every later call for that fiscal code.
        /// </summary>
        public MMGAuthentication GetMMGAuthenticationByAzureAccount(string userid)
        {
            Logger.Debug("GetMMGAuthenticationByAzureAccount: " + userid);
            User oUtente = GetUtenteByUserId(userid);
            MMGAuthentication _mmgAuth = null;

            if (_mmgAuthList == null)
                _mmgAuthList = new Dictionary<string, MMGAuthentication>();

            if (_mmgAuthList.ContainsKey(oUtente.CodiceFiscale))
            {
                _mmgAuth = _mmgAuthList[oUtente.CodiceFiscale];
            }
            else
            {
                _mmgAuth = HealthBook.Utility.GenericUtility.GetAuthentication(oUtente, _url, _timeout, _proxy, _userExistence);
                _mmgAuthList.Add(oUtente.CodiceFiscale, _mmgAuth);
            }

            return _mmgAuth;


        }

        /// <summary>
        /// Exchanges the logged user's Azure token for a service token tied to the fiscal code of
        /// the patient's holder doctor. An Azure token that fails IsValidJwt is first replaced
        /// silently through the account manager, and the fresh token stays on the cached
        /// authentication for later calls.
        /// </summary>
        public string GetPridaDexTokenByAzureAccount(string userid_utente_collegato, string cf_titolare_paziente)
        {
            Logger.Debug("GetPridaDexTokenByAzureAccount: " + userid_utente_collegato);

            MMGAuthentication _mmgAuth = GetMMGAuthenticationByAzureAccount(userid_utente_collegato);

            if (_mmgAuth == null)
            {
                Logger.Error("GetPridaDexTokenByAzureAccount: autenticazione azure non disponibile per l'utente " + userid_utente_collegato);
                return string.Empty;
            }

            if (!GenericUtils.IsValidJwt(_mmgAuth.AzureJwtToken))
            {
                using (global::DAO_BASE.SSOAccountManager ssoAM = new global::DAO_BASE.SSOAccountManager(_mmgAuth.MMGUser.IdMw.IdStr))
                {
                    _mmgAuth.AzureJwtToken = ssoAM.GetAccessTokenSilent();
                }
            }

            // The holder's fiscal code decides which doctor the returned token refers to.
            return _mmgAuth.GetJwtToken_ByAzureToken(_mmgAuth, _mmgAuth.AzureJwtToken, cf_titolare_paziente);
        }

        /// <summary>
        /// Ricavo il token pridaDex per l'utente pridadex a partire dalla sessione azure dell'utente millewin collegato
        /// </summary>
        /// <param name="mwUserid">userid dell'utente collegato a millewin</param>
        /// <param name="mbUserid">userid dell'utente pridaDex per il quale vogliamo recuperare il token</param>
        /// <returns></returns>
        public string GetPridaDexToken_ByMWAzureAccount_ForMBUser(string mwUserid, string mbUserid)
        {
            Logger.Debug("GetPridaDexToken_ByMWAzureAccount_ForMBUser -  utilizzo l'account azure di " + mwUserid +
                " per recuperare il token pridaDex di " + mbUserid);

            // A token is not attempted only when both ids are empty; when just one is given it
            // stands for both.
            if (string.IsNullOrEmpty(mwUserid) && string.IsNullOrEmpty(mbUserid))
            {
                Logger.Debug("Lo userid del medico loggato in millewin e quello del medico per il quale voglio recuperare il token sono vuoti, token non recuperabile");
                return string.Empty;
            }

            if (string.IsNullOrEmpty(mwUserid))
            {
                Logger.Debug("Lo userid del medico loggato in millewin è vuoto, lo valorizzo con quello del medico per il quale voglio recuperare il token");
                mwUserid = mbUserid;
            }

            if (string.IsNullOrEmpty(mbUserid))
            {
                Logger.Debug("Lo userid del medico per il quale voglio recuperare il token è vuoto, lo valorizzo con quello del medico loggato in millewin");
                mbUserid = mwUserid;
            }

            MMGAuthentication _mmgAuth = null;

            if (_mmgAuthForMBList == null)
                _mmgAuthForMBList = new Dictionary<string, MMGAuthentication>();

            // A cached entry has its Azure token refreshed when it fails IsValidJwt: from the
            // session when SSO_attiva is yes, otherwise silently for the entry's own user.
            if (_mmgAuthForMBList.ContainsKey(mbUserid))
            {
                //check della validità del token azure
                if (!GenericUtils.IsValidJwt(_mmgAuthForMBList[mbUserid].AzureJwtToken))
                {
                    if ("yes".Equals((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "SSO_attiva")))
                    {
                        _mmgAuthForMBList[mbUserid].AzureJwtToken = global::Utility.MW_SessionParams.GetSSOToken(true);
                    }
                    else
                    {
                        using (global::DAO_BASE.SSOAccountManager ssoAM = 
                            new global::DAO_BASE.SSOAccountManager(_mmgAuthForMBList[mbUserid].MMGUser.IdMw.IdStr))
                        {
                            _mmgAuthForMBList[mbUserid].AzureJwtToken = ssoAM.GetAccessTokenSilent();
                        }
                    }
                }
                _mmgAuth = _mmgAuthForMBList[mbUserid];
            }
            else
            {
                // On a miss the entry is built from the logged user's authentication; if that user
                // has none, nothing is cached and an empty string is returned below.
                MMGAuthentication _mmgAuth_forMWUser = GetMMGAuthenticationByAzureAccount(mwUserid);

                if (_mmgAuth_forMWUser != null)
                {
                    // The new authentication carries the Millewin user's identity and Azure token,
                    // but cfMedico is set to the PridaDex doctor. The token obtained therefore
                    // refers to that doctor.
                    _mmgAuth = new MMGAuthentication(_url, _mmgAuth_forMWUser.MMGUser, Timeout, _proxy);
                    User oUtente = GetUtenteByUserId(mbUserid);
                    _mmgAuth.cfMedico = oUtente.CodiceFiscale;
                    _mmgAuth.AzureJwtToken = _mmgAuth_forMWUser.AzureJwtToken;
                    _mmgAuthForMBList.Add(mbUserid, _mmgAuth);
                }
            }

            if (_mmgAuth == null)
            {
                Logger.Error("GetPridaDexToken_ByMWAzureAccount_ForMBUser: autenticazione azure non disponibile per l'utente loggato in millewin " + mwUserid);
                return string.Empty;
            }

            // If the token request fails the cached entry is dropped, so the next call rebuilds it
            // from the logged user's authentication.
            try
            {
                return _mmgAuth.GetJwtToken(_mmgAuth);
            }
            catch (Exception)
            {
                Logger.Error("GetPridaDexToken_ByMWAzureAccount_ForMBUser: autenticazione PridaDex non disponibile per l'utente " + mbUserid);
                _mmgAuthForMBList.Remove(mbUserid);
                return string.Empty;
            }
        }
        #endregion


        #region Send Email

        /// <summary>
        /// Does no work and reports success.
        /// </summary>
        public bool Stop()
        {
            return true;
        }

        /// <summary>
        /// Sends with ADMIN as the practitioner value and mw_security as the mail type.
        /// </summary>
        public int SendMail(string strFrom, string strTo, string strSubject, string strBody)
        {
            return SendMail(strFrom, strTo, strSubject, strBody, "ADMIN", "mw_security");
        }

        /// <summary>
        /// Returns 0 when sent, 1 for an invalid sender, 2 for an invalid recipient and 3 when
        /// sending throws. Parsing does not stop the send: with both addresses invalid the code is
        /// 2, and it stays 2 if sending then succeeds. The region comes from the OPZIONI regione
        /// setting and stays empty if that setting cannot be read.
        /// </summary>
        public int SendMail(string strFrom, string strTo, string strSubject, string strBody, string cfMedico, string mail_type)
        {
            int retCode = 0;
            string region = string.Empty;
            try
            {
                region = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "regione");
            }
            catch (Exception)
            {
            }
            try
            {
                global::Utility.SMTPEmail.EmailAddress eAddress = new global::Utility.SMTPEmail.EmailAddress();

                if (!eAddress.Parse(strFrom)) retCode = 1;

                if (!eAddress.Parse(strTo)) retCode = 2;

                global::Utility.SMTPEmail.MailProperties mailProperties = new global::Utility.SMTPEmail.MailProperties();

                mailProperties.Practitioner = cfMedico;
                mailProperties.Country = region;
                mailProperties.KeyValues = new Dictionary<string, string>();
                mailProperties.KeyValues.Add("mail_type", mail_type);
                WebProxy wp = DAO.MillepatPorting.GetProxy(_connectionParams);
                // Backslashes are removed from the sender address only, after it was parsed with
                // them still in place.
                DAO_BASE.MailManager.SendEmailSSL(strFrom.Replace("\\", string.Empty), strTo, strSubject, string.Empty, strBody, string.Empty, mailProperties, wp);
            }
            catch (Exception)
            {
                retCode = 3;
            }
            return retCode;
        }

        #endregion

        ~SalutePersonale()
        {
        }

        /// <summary>
        /// Probes the server by fetching index.html from the part of the URL before its last api,
        /// so x/api becomes x/index.html, and reads the whole body. Any failure, including a URL
        /// with no api in it, is logged and gives false.
        /// </summary>
        static bool isConnectionAvailable(string _url)
        {
            try
            {
                Uri oUri = new Uri(_url.Substring(0, _url.LastIndexOf("api")) + "index.html");
                System.Net.WebRequest reqFP = System.Net.HttpWebRequest.Create(oUri);
                System.Net.WebResponse rspFP = reqFP.GetResponse();
                var sr = new StreamReader(rspFP.GetResponseStream());
                sr.ReadToEnd();

            }
            catch (MyHealthBook.Client.ServerErrorException ex)
            {
                Logger.Error(ex);
                return false;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Registers the log configuration file logCfg/MilleHealthBook_log.xml under the
        /// application base directory and binds the shared Logger to the MilleHealthBook logger.
        /// </summary>
        private void InitLog()
        {
            if (InitializeLog)
            {
                InitializeLog = false;

                string logFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "MilleHealthBook_log.xml");

                LoggerManager.AddToLogger("MilleHealthBook", new FileInfo(logFile));

                Logger = log4net.LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");
            }
        }



        #endregion

        public void Dispose()
        {
        }

        /// <summary>
        /// Levels accepted by LogLine, each mapped to the log4net call of the same severity, with
        /// Warning going to Warn.
        /// </summary>
        public enum DebugLevel
        {
            Info = 0,
            Debug = 1,
            Warning = 2,
            Error = 3,
            Fatal = 4,
        }
    }
}
