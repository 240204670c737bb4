using System;
using System.Collections.Generic;

namespace SyncMLContract
{
    /// <summary>
    /// Credenziale del synco
    /// </summary>
    public class SyncMLHCred
    {
        private SyncMLHCredType pr_Type;
        /// <summary>
        /// Tipo della credenziale
        /// </summary>
        public SyncMLHCredType Type { get { return pr_Type; } set { pr_Type = value; } }

        private string pr_Data;
        /// <summary>
        /// Valore della credenziale
        /// </summary>
        public string Data { get { return pr_Data; } set { pr_Data = value; } }
    }

    /// <summary>
    /// Header del synco
    /// </summary>
    public class SyncMLHdr
    {
        private string pr_VerDTD;
        /// <summary>
        /// Versione dell'XML
        /// </summary>
        public string VerDTD { get { return pr_VerDTD; } set { pr_VerDTD = value; } }

        private string pr_VerProt;
        /// <summary>
        /// Versione del protocollo
        /// </summary>
        public string VerProt { get { return pr_VerProt; } set { pr_VerProt = value; } }

        private string pr_Target;
        /// <summary>
        /// Contesto a cui si intende accedere
        /// </summary>
        public string Target { get { return pr_Target; } set { pr_Target = value; } }

        private string pr_Source;
        /// <summary>
        /// Codice ASL
        /// </summary>
        public string Source { get { return pr_Source; } set { pr_Source = value; } }

        /// <summary>
        /// May be null; nothing here requires a credential to be present.
        /// </summary>
        private SyncMLHCred pr_Credential;
        /// <summary>
        /// Credenziale
        /// </summary>
        public SyncMLHCred Credential { get { return pr_Credential; } set { pr_Credential = value; } }

        /// <summary>
        /// Stored as text; its UUID format is not checked here.
        /// </summary>
        private string pr_SessionID;
        /// <summary>
        /// UUID di sessione
        /// </summary>
        public string SessionID { get { return pr_SessionID; } set { pr_SessionID = value; } }
    }

    /// <summary>
    /// Struttura base della richiesta per synco
    /// </summary>
    public class SyncMLBaseRequest
    {
        private SyncMLHdr pr_Header;
        /// <summary>
        /// Header del synco
        /// </summary>
        public SyncMLHdr Header { get { return pr_Header; } set { pr_Header = value; } }

        /// <summary>
        /// A JSON string that is passed through as-is, not parsed by these contracts.
        /// </summary>
        private string pr_JsonConnectionParameters;
        /// <summary>
        /// Parametro json che contiene info legate alla connessione
        /// </summary>
        public string JsonConnectionParameters { get { return pr_JsonConnectionParameters; } set { pr_JsonConnectionParameters = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di valutazione della data di scadenza della password dell'utente.
    /// </summary>
    public class SyncMLPassword : SyncMLBaseRequest
    {
        /// <summary>
        /// Nullable, so a request can leave the time unset. Null stays distinguishable from
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? pr_CurrentTime;
        /// <summary>
        /// Data di scadenza della password dell'utente
        /// </summary>
        public DateTime? CurrentTime { get { return pr_CurrentTime; } set { pr_CurrentTime = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla storia clinica
    /// </summary>
    public class SyncMLPatientRequest : SyncMLBaseRequest
    {
        private string pr_PatientId;
        /// <summary>
        /// Identificativo dell'utente
        /// </summary>
        public string PatientId { get { return pr_PatientId; } set { pr_PatientId = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di storia clinica
    /// </summary>
    public class SyncMLPatientRequestGet : SyncMLPatientRequest
    {
        /// <summary>
        /// This is not nullable, so a tablet that sends no value arrives as DateTime.MinValue,
        /// which would compare as older than any stored release time.
        /// </summary>
        private DateTime pr_TimeRilascio;
        /// <summary>
        /// Data di rilascio della storia clinica in possesso del tablet
        /// </summary>
        public DateTime TimeRilascio { get { return pr_TimeRilascio; } set { pr_TimeRilascio = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di ricerca di utenti
    /// </summary>
    public class SyncMLNetPatientRequestSearch : SyncMLBaseRequest
    {
        private string pr_idUser;
        /// <summary>
        /// Identificativo utente
        /// </summary>
        public string idUser
        { get { return pr_idUser; } set { pr_idUser = value; } }

        /// <summary>
        /// Defaults to false when not sent.
        /// </summary>
        private bool pr_onlyMine;
        /// <summary>
        /// A VUOTO
        /// </summary>
        public bool onlyMine
        { get { return pr_onlyMine; } set { pr_onlyMine = value; } }

        private string pr_codiceFiscaleSearch;
        /// <summary>
        /// Codice fiscale del paziente
        /// </summary>
        public string codiceFiscaleSearch
        { get { return pr_codiceFiscaleSearch; } set { pr_codiceFiscaleSearch = value; } }

        private string pr_nomeSearch;
        /// <summary>
        /// Nome del paziente
        /// </summary>
        public string nomeSearch
        { get { return pr_nomeSearch; } set { pr_nomeSearch = value; } }

        private string pr_cognomeSearch;
        /// <summary>
        /// Cognome del paziente
        /// </summary>
        public string cognomeSearch
        { get { return pr_cognomeSearch; } set { pr_cognomeSearch = value; } }

        /// <summary>
        /// Defaults to 0 when not sent. Any treatment of 0 as "no limit" is left to the server.
        /// </summary>
        private int pr_limit;
        /// <summary>
        /// Massimo numero di record da gestire
        /// </summary>
        public int limit
        { get { return pr_limit; } set { pr_limit = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di inserimento di storia clinica
    /// </summary>
    public class SyncMLPatientRequestPut : SyncMLPatientRequest
    {
        private DateTime pr_TimeRilascio;
        /// <summary>
        /// Ora di rilascio della storia clinica
        /// </summary>
        public DateTime TimeRilascio { get { return pr_TimeRilascio; } set { pr_TimeRilascio = value; } }

        /// <summary>
        /// Also defaults to DateTime.MinValue when not sent, since it is not nullable.
        /// </summary>
        private DateTime pr_TimeStartSyncro;
        /// <summary>
        /// Data e ora di start del synco
        /// </summary>
        public DateTime TimeStartSyncro { get { return pr_TimeStartSyncro; } set { pr_TimeStartSyncro = value; } }

        /// <summary>
        /// Base64 text; it has to be decoded before the clinical history content can be read.
        /// </summary>
        private string pr_Data;
        /// <summary>
        /// Storia clinic codificata in base64
        /// </summary>
        public string Data { get { return pr_Data; } set { pr_Data = value; } }

        /// <summary>
        /// Also inverted: false marks work on therapies or administrations.
        /// </summary>
        private bool pr_UpdateTimeLast;
        /// <summary>
        /// False se si sta lavorando su terapie e/o somministrazioni
        /// </summary>
        public bool UpdateTimeLast { get { return pr_UpdateTimeLast; } set { pr_UpdateTimeLast = value; } }

        /// <summary>
        /// The meaning is inverted compared with the name: per the comment, false requests deleting
        /// the existing history before inserting it again.
        /// </summary>
        private bool pr_ForcedInsert;
        /// <summary>
        /// False se vi è la necessità di eliminare tutti i dati relativi alla storia clinica per effettuare l'insert nuovamente.
        /// </summary>
        public bool ForcedInsert { get { return pr_ForcedInsert; } set { pr_ForcedInsert = value; } }

        private string pr_TokenIdentifier;
        /// <summary>
        /// Identificatore del token per effettuare il synco
        /// </summary>
        public string TokenIdentifier { get { return pr_TokenIdentifier; } set { pr_TokenIdentifier = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di utenti
    /// </summary>
    public class SyncMLUserRequest : SyncMLBaseRequest
    {
        private string pr_UserId;
        /// <summary>
        /// Identificativo utente
        /// </summary>
        public string UserId { get { return pr_UserId; } set { pr_UserId = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di utenti
    /// </summary>
    public class SyncMLUserRequestGet : SyncMLUserRequest
    {
        private DateTime pr_TimeRilascio;
        /// <summary>
        /// Data di rilascio della storia clinica in possesso del tablet
        /// </summary>
        public DateTime TimeRilascio { get { return pr_TimeRilascio; } set { pr_TimeRilascio = value; } }

        /// <summary>
        /// Carries a second release time alongside TimeRilascio. The two are independent and
        /// nothing here checks their order.
        /// </summary>
        private DateTime pr_OppositeTimeRilascio;
        /// <summary>
        /// Data di rilascio della storia clinica in possesso del tablet
        /// </summary>
        public DateTime OppositeTimeRilascio { get { return pr_OppositeTimeRilascio; } set { pr_OppositeTimeRilascio = value; } }

        /// <summary>
        /// When true, the response may be partial. NON_AUTHORITATIVE_RESPONSE (203) and
        /// PARTIAL_CONTENT (206) are the codes that describe partial data.
        /// </summary>
        private bool pr_FindOnlyChange;
        /// <summary>
        /// True se dati parziali
        /// </summary>
        public bool FindOnlyChange { get { return pr_FindOnlyChange; } set { pr_FindOnlyChange = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di inserimento di utenti
    /// </summary>
    public class SyncMLUserRequestPut : SyncMLUserRequest
    {
        private DateTime pr_TimeStartSyncro;
        /// <summary>
        /// Data e ora di start del synco
        /// </summary>
        public DateTime TimeStartSyncro { get { return pr_TimeStartSyncro; } set { pr_TimeStartSyncro = value; } }

        /// <summary>
        /// Holds base64 data, like the other Put payloads.
        /// </summary>
        private string pr_Data;
        /// <summary>
        /// Dati codificati in base64
        /// </summary>
        public string Data { get { return pr_Data; } set { pr_Data = value; } }

        private bool pr_UpdateTimeLast;
        /// <summary>
        /// False se si sta lavorando su terapie e/o somministrazioni
        /// </summary>
        public bool UpdateTimeLast { get { return pr_UpdateTimeLast; } set { pr_UpdateTimeLast = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di ricette
    /// </summary>
    public class SyncMLPrescriptionRequestGet : SyncMLUserRequestGet
    {
        /// <summary>
        /// May be null; nothing here distinguishes null from an empty list.
        /// </summary>
        private List<string> pr_not_in_status;
        /// <summary>
        /// Stati da escludere
        /// </summary>
        public List<string> not_in_status { get { return pr_not_in_status; } set { pr_not_in_status = value; } }

        /// <summary>
        /// An int that defaults to 0 when not sent, so zero and negative values reach the server
        /// unchanged.
        /// </summary>
        private int pr_Limit;
        /// <summary>
        /// Numero massimo di record
        /// </summary>
        public int Limit { get { return pr_Limit; } set { pr_Limit = value; } }
    }

    /// <summary>
    /// Stuct utilizzata per gestire la cancellazione di annotazioni cliniche
    /// </summary>
    public class SyncMLDelStoryRequest : SyncMLBaseRequest
    {
        private string pr_PatientId;
        /// <summary>
        /// Identificativo dell'utente
        /// </summary>
        public string PatientId
        { get { return pr_PatientId; } set { pr_PatientId = value; } }
    }

    /// <summary>
    /// Struct utilizzata per gestire il synco dei dati di cancellazione della storia clinica
    /// </summary>
    public class SyncMLDelStoryRequestGet : SyncMLDelStoryRequest
    {
        private DateTime pr_TimeRilascio;
        /// <summary>
        /// Data e ora di synco
        /// </summary>
        public DateTime TimeRilascio
        { get { return pr_TimeRilascio; } set { pr_TimeRilascio = value; } }
    }

    /// <summary>
    /// Struct utilizzata per gestire il synco dei dati di cancellazione della storia clinica
    /// </summary>
    public class SyncMLDelStoryRequestPut : SyncMLDelStoryRequest
    {
        private DateTime pr_TimeRilascio;
        /// <summary>
        /// Data e ora di synco
        /// </summary>
        public DateTime TimeRilascio
        { get { return pr_TimeRilascio; } set { pr_TimeRilascio = value; } }

        /// <summary>
        /// Holds base64-encoded JSON describing the history deletions.
        /// </summary>
        private string pr_Data;
        /// <summary>
        /// Json serializzato in base64 dei dati di cancellazione della storia
        /// </summary>
        public string Data
        { get { return pr_Data; } set { pr_Data = value; } }
    }

    /// <summary>
    /// Struttura per la recupero delle informazioni di sincronizzazione di cancellazione storie cliniche del paziente.
    /// </summary>
    public class SyncMLDelStoryPatientDeletedRequestGet : SyncMLBaseRequest
    {
        private string pr_UserId;
        /// <summary>
        /// Identificativo utente
        /// </summary>
        public string UserId
        { get { return pr_UserId; } set { pr_UserId = value; } }

        private DateTime pr_TimeRilascio;
        /// <summary>
        /// Data e ora di synco
        /// </summary>
        public DateTime TimeRilascio
        { get { return pr_TimeRilascio; } set { pr_TimeRilascio = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di getToken
    /// </summary>
    public class SyncMLTokensRequestGet : SyncMLBaseRequest
    {
        private string pr_Codice;
        /// <summary>
        /// Identificativo del token
        /// </summary>
        public string Codice
        { get { return pr_Codice; } set { pr_Codice = value; } }

        private string pr_Origine;
        /// <summary>
        /// Origine del token
        /// </summary>
        public string Origine
        { get { return pr_Origine; } set { pr_Origine = value; } }

        /// <summary>
        /// An enum field that defaults to the enum's zero value when omitted.
        /// </summary>
        private TipoGettone pr_Tipo;
        /// <summary>
        /// Tipologie
        /// </summary>
        public TipoGettone Tipo
        { get { return pr_Tipo; } set { pr_Tipo = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di setToken
    /// </summary>
    public class SyncMLTokensRequestPut : SyncMLBaseRequest
    {
        /// <summary>
        /// Holds base64 data that must be decoded before use.
        /// </summary>
        private string pr_Data;
        /// <summary>
        /// Dati dei token codificati in base64
        /// </summary>
        public string Data
        { get { return pr_Data; } set { pr_Data = value; } }
    }

    /// <summary>
    /// Struttura dati legata alla richiesta di getPrescriptions
    /// </summary>
    public class SyncMLPrescriptionsRequestGet : SyncMLBaseRequest
    {
        private string pr_Status;
        /// <summary>
        /// Stato delle ricette
        /// </summary>
        public string Status
        { get { return pr_Status; } set { pr_Status = value; } }

        private string pr_Codice;
        /// <summary>
        /// Codice della ricetta
        /// </summary>
        public string Codice
        { get { return pr_Codice; } set { pr_Codice = value; } }

        /// <summary>
        /// Defaults to 0 when not sent, in the same way as the other limits.
        /// </summary>
        private int pr_Limit;
        /// <summary>
        /// Numero limite di record
        /// </summary>
        public int Limit
        { get { return pr_Limit; } set { pr_Limit = value; } }

        private string pr_Dataset;
        /// <summary>
        /// Identificativo del dataset
        /// </summary>
        public string Dataset
        { get { return pr_Dataset; } set { pr_Dataset = value; } }

        private string pr_NewStatus;
        /// <summary>
        /// Nuovo stato
        /// </summary>
        public string NewStatus
        { get { return pr_NewStatus; } set { pr_NewStatus = value; } }

        /// <summary>
        /// When true, matching prescriptions are meant to move to NewStatus, so NewStatus needs a
        /// value whenever Update is set.
        /// </summary>
        private bool pr_Update;
        /// <summary>
        /// True se si vuole aggiornare lo stato delle ricette trovate
        /// </summary>
        public bool Update
        { get { return pr_Update; } set { pr_Update = value; } }
    }

    /// <summary>
    /// Risultato dell'operazione di synco
    /// </summary>
    public class SyncMLResponse
    {
        /// <summary>
        /// Expected to hold one of the ResponseStatusCodes constants. Because it is a plain int,
        /// any other value also deserializes without error.
        /// </summary>
        private int pr_Status;
        /// <summary>
        /// Stato dell'operazione
        /// </summary>
        public int Status { get { return pr_Status; } set { pr_Status = value; } }

        /// <summary>
        /// Null or empty when the operation returns nothing, for example with NO_CONTENT (204).
        /// </summary>
        private string pr_Data;
        /// <summary>
        /// Eventuale risultato dell'operazione in base64
        /// </summary>
        public string Data { get { return pr_Data; } set { pr_Data = value; } }

        /// <summary>
        /// May be null rather than empty, so readers should check before iterating.
        /// </summary>
        private List<string> pr_Alerts;
        /// <summary>
        /// Eventuali avvisi dell'operazione
        /// </summary>
        public List<string> Alerts { get { return pr_Alerts; } set { pr_Alerts = value; } }
    }

    /// <summary>
    /// Struttura che si compone per aggiornare il semaforo
    /// </summary>
    public class SyncMLUserSemaforoRequest : SyncMLBaseRequest
    {
        private string pr_UserName;
        /// <summary>
        /// Nome Utente
        /// </summary>
        public string UserName { get { return pr_UserName; } set { pr_UserName = value; } }

        private string pr_Email;
        /// <summary>
        /// Email dell'utente
        /// </summary>
        public string Email { get { return pr_Email; } set { pr_Email = value; } }
    }

    /// <summary>
    /// Struttura dati legata alle storie cliniche da eliminare
    /// </summary>
    public class SyncMLDelStoryTableRequest : SyncMLBaseRequest
    {
        private string pr_UserId;
        /// <summary>
        /// Identificativo utente
        /// </summary>
        public string UserId { get { return pr_UserId; } set { pr_UserId = value; } }

        /// <summary>
        /// A null or empty list cannot be told apart from "no tables" at this level.
        /// </summary>
        private List<string> pr_Tables;
        /// <summary>
        /// Lista di tabelle
        /// </summary>
        public List<string> Tables { get { return pr_Tables; } set { pr_Tables = value; } }

        /// <summary>
        /// Not nullable, so it defaults to DateTime.MinValue when omitted.
        /// </summary>
        private DateTime pr_TimeRilascio;
        /// <summary>
        /// Data di rilascio della storia clinica in possesso del tablet
        /// </summary>
        public DateTime TimeRilascio { get { return pr_TimeRilascio; } set { pr_TimeRilascio = value; } }
    }


    /// <summary>
    /// Stati del synco che intercorrono lato server
    /// </summary>
    public class ResponseStatusCodes
    {
        /// <summary>
        /// Operazione accettata in fase di elaborazione
        /// </summary>
        public const int IN_PROGRESS = 101;
        /// <summary>
        /// L'elaborazione è andata a buon fine
        /// </summary>
        public const int OK = 200;
        /// <summary>
        /// Una risorsa è stata creata sul server a seguito dell'esecuzione di un synco
        /// </summary>
        public const int ITEM_ADDED = 201;
        /// <summary>
        /// Da considerare ok in quanto viene elaborato una pianificazione sul server e viene dato riscontro alla web app che è andata a buon fine... non si considera ancora elaborato
        /// </summary>
        public const int ACCEPTED_FOR_PROCESSING = 202;
        /// <summary>
        /// Operazione di synco sono dati parziali
        /// </summary>
        public const int NON_AUTHORITATIVE_RESPONSE = 203;
        /// <summary>
        /// L'operazione di synco non ha dati di ritorno
        /// </summary>
        public const int NO_CONTENT = 204;
        /// <summary>
        /// Shares the HTTP-style numbering used by the other codes. Only these constants are
        /// defined, so clients compare SyncMLResponse.Status against them rather than against an
        /// enumeration.
        /// </summary>
        public const int RESET_CONTENT = 205;
        /// <summary>
        /// Operazione di synco parziale
        /// </summary>
        public const int PARTIAL_CONTENT = 206;

        /// <summary>
        /// Si e verificato un grave errore
        /// </summary>
        public const int FAILED = 500;
    }

    /// <summary>
    /// Struttura utilizzata per definire l'operazione da eseguire sul Sinapsi Server
    /// </summary>
    public class OptionSync
    {
        /// <summary>
        /// Null means "not set", and GetType then derives the type from TableName. This field is
        /// never serialized through a public property, so it holds a value only on the instance
        /// where SetType was called.
        /// </summary>
        private Type pr_Type;

        private bool pr_IsLocal;
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool IsLocal
        { get { return pr_IsLocal; } set { pr_IsLocal = value; } }

        private string pr_TableName;
        /// <summary>
        /// Nome della tabella che contiene le storie da modificare
        /// </summary>
        public string TableName
        { get { return pr_TableName; } set { pr_TableName = value; } }

        /// <summary>
        /// Holds base64-encoded JSON, which is decoded into the type returned by GetType.
        /// </summary>
        private string pr_Base64Data;
        /// <summary>
        /// Json serializzato da setallegare in base64
        /// </summary>
        public string Base64Data
        { get { return pr_Base64Data; } set { pr_Base64Data = value; } }

        /// <summary>
        /// Raw condition text that is passed on as a string; nothing here validates or
        /// parameterizes it.
        /// </summary>
        private string pr_WhereCondition;
        /// <summary>
        /// Contiene la condizione di select
        /// </summary>
        public string WhereCondition
        { get { return pr_WhereCondition; } set { pr_WhereCondition = value; } }

        /// <summary>
        /// When true, the target table may be emptied before insert. PharmaBookResponse exposes the
        /// same flag as IsFull.
        /// </summary>
        private bool pr_MustTruncate;
        /// <summary>
        /// Flag che indica se la tabella può essere svuotata prima dell'inserimento
        /// </summary>
        public bool MustTruncate
        { get { return pr_MustTruncate; } set { pr_MustTruncate = value; } }

        private string pr_OrderCondition;
        /// <summary>
        /// Ordine di select
        /// </summary>
        public string OrderCondition
        { get { return pr_OrderCondition; } set { pr_OrderCondition = value; } }

        /// <summary>
        /// Restituisce il type dell'oggetto richiesto
        /// </summary>
        public Type GetType()
        {
            // When no type was set through SetType, the type is resolved on every call from
            // TableName, as "SyncML.<TableName>" in the SyncML assembly. For example, TableName
            // "Terapie" looks up "SyncML.Terapie, SyncML". Type.GetType returns null when the name
            // does not resolve, so callers must handle a null result.
            if (pr_Type == null)
                return Type.GetType("SyncML." + TableName + ", SyncML");
            else
                return pr_Type;
        }

        /// <summary>
        /// This overrides the type that would otherwise be derived from TableName. TableName is
        /// left unchanged, so the table named in the request and the type used to read its data can
        /// differ.
        /// </summary>
        public void SetType(string customTable)
        {
            try
            {
                // The custom table name is combined the same way GetType combines TableName. A
                // name that does not resolve leaves pr_Type null, and GetType then falls back to
                // TableName instead of failing.
                pr_Type = Type.GetType("SyncML." + customTable + ", SyncML");
            }
            catch
            {
                // Type.GetType can throw on a malformed name, for example one containing
                // characters that are invalid in a type name. Resetting to null here makes a bad
                // name behave like an unresolved one, so the TableName fallback still applies.
                pr_Type = null;
            }
        }
    }

    /// <summary>
    /// Informazioni di PharmaBook
    /// </summary>
    public class PharmaBookResponse : UpdaterResponse
    {
        /// <summary>
        /// True se si deve inviare il catalogo completo, false altrimenti
        /// </summary>
        public bool IsFull()
        {
            // PharmaBook reuses the inherited MustTruncate flag to mean "full catalogue". IsFull
            // and SetFull are only another name for it, so setting MustTruncate directly changes
            // IsFull as well.
            return MustTruncate;
        }

        public void SetFull(bool isFull)
        {
            // Marking the response as full also sets MustTruncate, which means the receiving table
            // may be emptied before the data is inserted.
            MustTruncate = isFull;
        }
    }

    /// <summary>
    /// Informazioni del catalogo
    /// </summary>
    public class CatalogoResponse : UpdaterResponse
    {
        /// <summary>
        /// Version text that is compared elsewhere; no format is enforced here.
        /// </summary>
        private string pr_VersionSetup;
        /// <summary>
        /// Versione del setup
        /// </summary>
        public string VersionSetup { get { return pr_VersionSetup; } set { pr_VersionSetup = value; } }
    }

    /// <summary>
    /// Richiesta di versione database
    /// </summary>
    public class DataBaseRequest
    {
        /// <summary>
        /// Free-form version text, with no format enforced here.
        /// </summary>
        private string pr_Version;
        /// <summary>
        /// Versione del database
        /// </summary>
        public string Version { get { return pr_Version; } set { pr_Version = value; } }
    }
}
