using System;
using System.Collections.Generic;
using System.Data;

namespace Beans
{
    /// <summary>
    /// Members take implicit values in declaration order, from Giorni_tutti = 0 to
    /// Esaurimento_Confezioni_altro = 17. If these values are stored or compared as integers,
    /// inserting or reordering members changes their meaning. The Giorni_ group lists its intervals
    /// as 2, 30, 15, 7, while the other two groups use 2, 7, 15, 30. The interval therefore cannot
    /// be found by adding a fixed offset to a group's first member. For example, Giorni_ogni_7 is
    /// 5, but Continuativa_ogni_7 is 8.
    /// </summary>
    public enum TipoDurataTerapia
    {
        Giorni_tutti,
        Giorni_altro,
        Giorni_ogni_2,
        Giorni_ogni_30,
        Giorni_ogni_15,
        Giorni_ogni_7,
        Continuativa,
        Continuativa_ogni_2,
        Continuativa_ogni_7,
        Continuativa_ogni_15,
        Continuativa_ogni_30,
        Continuativa_altro,
        Esaurimento_Confezioni,
        Esaurimento_Confezioni_ogni_2,
        Esaurimento_Confezioni_ogni_7,
        Esaurimento_Confezioni_ogni_15,
        Esaurimento_Confezioni_ogni_30,
        Esaurimento_Confezioni_altro
    }
}
namespace Beans
{
    /// <summary>
    /// Tutti = 0 is the default filter, so an unset extraction type returns all vaccines.
    /// </summary>
    public enum TipoEstrazioneVaccino
    {
        Tutti,
        Eseguiti,
        DaFare,
        EseguitiNonRifiutati,
        // Values the callers name
        ComeInMillewin,
        VISIBLE_SINTESI,
        Eseguiti_Vuoti,
        Rimanenti,
        Pregresse,
        Elenco
    }
}
namespace Beans
{
    public enum TipoImpegnativa
    {
        ACC,
        TER,
        RIA,
        // Longer names the DAO and plug-ins use for the same kinds
        Specialistica = ACC,
        Ambulatoriale = ACC,
        Farmaceutica = TER,
        Riabilitativa = RIA,
        // The paper forms the chronic-patients import (039) names: red (drugs) and blue (services)
        ROSSA,
        AZZURRA,
        // Hospital-stay referrals, read by the ACN flows (045)
        Ricovero
    }
}
namespace Beans
{
    /// <summary>
    /// These are scopes an option can belong to. The declaration order gives Utente = 0 as the
    /// default scope.
    /// </summary>
    public enum TipoOpzione
    {
        Utente,
        Macchina,
        Database,
        Sistema,
        Titolare,
        // Values the callers name
        VerbaleMisto,
        Opzione_Utente,
        ClientMille,
        Opzione_PC,
        opzioni,
        Local,
        Global,
        Applicazione,
        ProxyDisabilitato,
        mil,
        OPZIONI,
        Configurazione,
        Globale,
        Processo,
        HOST,
        LaboratorioImpegnativa,
        default_user,
        DEMAT_CONFIG,
        COMPUTER,
        VALORE,
        SISTEMA,
        Strutture,
        Personale,
        Mixed,
        licenza,
        globale,
        Tabella,
        UTENTE,
        OP_progPostazione,
        Opzioni_Password_Utenti,
        dati_personali_paziente,
        tipoaziendale,
        MILLEWIN,
        Centrale,
        Configuration,
        OpzioneUtenteSingolo,
        TITOLARE,
        MACCHINA,
        DATABASE,
        MESSAGGISTICA_STD,
        HLDv12,
        userdata,
        TabelleOmogenee,
        SAR,
        NET_PROXY_ENABLED,
        Giornale,
        OpzioniCliniche,
        StampantiLabel,
        PROXY,
        Varie,
        localizzazione_struttura,
        Paziente,
        Medico,
        DB,
        OpzioniSetupPostazione,
        Desktop,
        CONFIGURAZIONE,
        DB_Dati_Amm
    }
}
namespace Beans
{
    public enum TipoReazioneAvversa
    {
        Febbre,
        Ipersensibilita_immediata,
        Reazione_cutanea,
        Spasmi_respiratori,
        Altro
    }
}
namespace Beans
{
    /// <summary>
    /// SuggeritoEProgrammato is a separate member, not a flag combination. The enum has no [Flags],
    /// so Suggerito | Programmato does not produce it.
    /// </summary>
    public enum TipoRicovero
    {
        Programmato,
        Suggerito,
        SuggeritoEProgrammato,
        Urgente,
        // Values the callers name
        PrimaradUrgenza,
        DiUrgenza,
        InUrgenza,
        Ordinario,
        DayHospital,
        DayService,
        FlussoUnico,
        Pronto,
        Soluzione,
        Umano,
        Vita,
        Offerta,
        PostRicovero,
        // Values the 59-bis flows (127 LACN) name
        Straordinario,
        Day,
        DayAmbulatoriale,
        // The regional 59-bis hospital-stay kinds 122 PelleRa names
        P, S, Y, U
    }
}
namespace Beans
{
    public enum Tipologia
    {
        AccessoConVisita,
        AccessoCounseling,
        AccessoSenzaVisita,
        Domiciliare,
        Adi,
        Adp,
        Adt,
        Aap,
        Rsa,
        // Values the callers name
        PPIP,
        AMBULATORIALE,
        PrimoAccesso,
        PNLS,
        PNRR,
        PAI,
        VISI,
        VisitaRichiesta,
        PresUfficio,
        DomiciliareSAMC,
        PresUfficioScelta,
        DomiciliareAssenza,
        PresUfficioAssenza,
        RinnovoNonProgrammato,
        RinnovoPluriennale,
        RinnovoProgrammato,
        Ricetta,
        PrimoAccessoCONTROPARTITA,
        UCCP_ANNO_PRECEDENTE,
        PIANI_RIABILITATIVI,
        PIP,
        NuovoProgetto,
        NuovoBilancio,
        Ctd,
        ConsulenzaNeurologica,
        FollowUp,
        ADO,
        DOMI,
        AnamnesiRicovero,
        Dimissione,
        ECG,
        Spir,
        Polisonnnografia,
        Holter,
        VisitaAmbulCorrElenc,
        PrestazioneAmbulCorrElenc,
        Ambulatoriale,
        PreDimissione,
        Domicilio,
        PS,
        Ricovero,
        Guardia,
        ADInternistico,
        RSADomiciliare,
        ADPalliativaIntegrato,
        ADIntegrato,
        TVisita,
        DentroOrarioStudio,
        FuoriOrarioStudio,
        FestOrarioStudio,
        NotturnoOrarioNotturno
    }
}
namespace Beans
{
    /// <summary>
    /// Member names keep their lowercase def_ prefix. If they are matched by name as text, renaming
    /// any of them breaks that match.
    /// </summary>
    public enum VaccinoExtEnum
    {
        def_gravidanza,
        def_categoria_sanitaria,
        def_categoria_condizione,
        def_categoria_motivo,
        def_luogo_codice,
        def_pregresso_covid,
        def_data_tampone_covid,
        def_recapito_email,
        def_recapito_cellulare,
        def_tipo_dose,
        def_accompagnatore_cf
    }
}
namespace Beans
{
    /// <summary>
    /// NoError is not the first member, so its implicit value is 3 and
    /// default(ePrescriptionErrorType) is ServerUnreachable (0). An unset or zero-initialised field
    /// therefore reads as a failure, not as success.
    /// </summary>
#if REPEAT_OF_EPRESCRIPTIONEXCEPTION // ePrescriptionException uses the enum of ePrescriptionException.cs
    public enum ePrescriptionErrorType
    {
        ServerUnreachable,
        InvalidParameters,
        NoDataReturned,
        NoError,
        Unauthorized,
        RejectedByPolicy,
        PasswordExpired,
        UserDisabled
    }
#endif
}
namespace Beans
{
    public interface iPostumi
    {
        string GetPostumi();
    }
}
namespace Beans
{
    public interface iRicovero
    {
        string GetValue();
    }
}
namespace Beans
{
    public enum tipoErrore
    {
        ErrCodiceFiscale,
        ErrCodiceICD9,
        ErrDtNascita,
        ErrComuneNascita,
        ErrValueNonValido,
        // Values the callers name
        ValoriErrati,
        Errore,
        RicoveroIntraflusso,
        MancanzaMotivoAccesso,
        DatiPDTA,
        Ok,
        Avviso,
        Richiamo,
        Bloccante,
        // Named by the 59-bis flow report (160 PrintFlussi)
        multiploCF,
        incompleto,
        struttValida,
        prescrittoreValido,
        prestazioneValida
    }
}
namespace Beans.Beans
{
    public enum TipoPrelievo
    {
        Citologigico,
        Microbiologico,
        SangueArterioso,
        SangueCapillare,
        SangueVenoso
    }
}
namespace Beans.Enums
{
    /// <summary>
    /// System = 0 is the default. Appending new kinds keeps Pharma at 1 and Catalogue at 2.
    /// </summary>
    public enum DataType
    {
        System,
        Pharma,
        Catalogue
    }
}
namespace Beans.Interface
{
    public interface IAccertamento
    {
        string Id { get; set; }
        string RigaId { get; set; }
        string Nome { get; set; }
        string CodiceEsenzione { get; set; }
        string SiglaEsenzione { get; set; }
        string CodiceAccertamento { get; set; }
        string CodiceAccertamentoNomenclatore { get; set; }
        string BrancaIniziale { get; set; }
        string BrancaFinale { get; set; }
        /// <summary>
        /// Associabilita is nullable, so callers must handle the absent case before reading .Value.
        /// </summary>
        TipoAssociabilita? Associabilita { get; set; }
        string IdProblema { get; set; }
        string CodiceIcd9 { get; set; }
        string CodiceIcd9sub { get; set; }
        /// <summary>
        /// Quantita, MaxCiclo and NumPrestazioni are non-nullable ints, so an unset value reads as
        /// 0 rather than as missing.
        /// </summary>
        int Quantita { get; set; }
        int MaxCiclo { get; set; }
        bool IsPngla { get; set; }
        string CodiceAggiuntivo { get; set; }
        string CicloGruppo { get; set; }
        string Nota { get; set; }
        int NumPrestazioni { get; set; }
        List<string> ListaBranche { get; set; }
        string Prezzo { get; set; }
        string AcUm { get; set; }
        string OrigineSpesa { get; set; }
        DateTime? DataRichiesta { get; set; }
        DateTime? DataEsecuzione { get; set; }
        DateTime? DataEsecuzionePresunta { get; set; }
        string Risultato { get; set; }
        string ValoreBreve { get; set; }
        string CodiceMwRisultatoFuoriNorma { get; set; }
        string CodiceEsterno { get; set; }
        string CodiceProblemaEsterno { get; set; }
        string Codificato { get; set; }
        DateTime? DataRegistrazione { get; set; }
        DateTime? DataAggiornamento { get; set; }
        EsenzioneBase EsenzioneApplicata { get; set; }
        string IdAccertamentoPadre { get; set; }
        IIdMw IdMedico { get; set; }
        IIdMw IdEsecutore { get; set; }
        [Obsolete("Usare IdPazienteMw")]
        string IdPaziente { get; set; }
        IIdMw IdPazienteMw { get; set; }
        /// <summary>
        /// These nullable flags are three-state. null means the value was not set and must not be
        /// treated as false.
        /// </summary>
        bool? InEvidenza { get; set; }
        bool? Stampato { get; set; }
        bool? Pagato { get; set; }        
        string RowidProblemaOriginale { get; set; }
        string ValoreNormale { get; set; }
        string CodiceGiustificativo { get; set; }
        string FonteNomenclatore { get; set; }
        string pai_protocollo { get; set; }
        string pai_procedura { get; set; }
    }
}
namespace Beans.Interface
{
    public interface IFarmacoBase
    {
        string CodiceMinsan { get; set; }
        ATCcode ATC { get; set; }
        PrincipioAttivo Principio_Attivo { get; set; }
        string Nome { get; set; }
        string Prezzo { get; set; }
    }
}
namespace Beans.Interface
{
    public interface IFiguraDao : IDisposable
    {
        /// <summary>
        /// The lookup takes the user and the doctor together. The same user can map to different
        /// Figura entries under different doctors.
        /// </summary>
        Figura FindById(IdMwUser codiceUtente, IdMwUser codiceMedico);
        IList<Figura> getFigureFromMedico(IdMwUser codiceMedico);
    }
}
namespace Beans.Interface
{
    public interface IIdMw
    {
        string IdEsa { get; set; }
        string IdStr { get; set; }
        // Named by the 59-bis flow screens (160): the id as stored, and its text in clear
        IIdMw EncryptedId { get; }
        string IdClrStr { get; }
    }
}
namespace Beans.Interface
{
    using Eu.Teltaza.MilleCommons.Beans;

    public interface IPazienteBase
    {
        [Obsolete]
        string Id { get; set; }
        IdMwPatient IdMw { get; set; }
        string Cognome { get; set; }
        string Nome { get; set; }
        DateTime? DataNascita { get; set; }
        Sesso Sesso { get; set; }
        string CodiceFiscale { get; set; }
        string ComuneNascita { get; set; }
        string ProvinciaNascita { get; set; }
        string CodiceComuneNascita { get; set; }
        string CodiceCatastaleComuneNascita { get; set; }
        IAddress Residenza { get; set; }
        IAddress Domicilio { get; set; }
        IAsl Appartenenza { get; set; }
        IAsl Assistenza { get; set; }
        string CodiceSanitario { get; set; }
        string Email { get; set; }
        string Cellulare { get; set; }
        string Telefono { get; set; }
        Lingua Lingua { get; set; }
        string ErrorMessage { get; set; }
        [Obsolete]
        bool IsSSN { get; set; }
        /// <summary>
        /// TipoConvenzione and DettaglioConvenzione are nullable. An assisted person may have
        /// neither set.
        /// </summary>
        Convenzione? TipoConvenzione { get; set; }
        TipoAssistito? DettaglioConvenzione { get; set; }
        DateTime? MmgDataScelta { get; set; }
        DateTime? MmgDataRevoca { get; set; }
        StatoAffiliazione StatoRevoca { get; set; }
        string Titolo { get; set; }
        string Istruzione { get; set; }
        string StatoCivile { get; set; }
        Morte Decesso { get; set; }
    }
}
namespace Beans.Interface
{
    public interface IProblemaPrescritto
    {
        string Id { get; set; }
        string Icd9 { get; set; }
        string Icd9_sub { get; set; }
        string Descrizione { get; set; }
        string Livello { get; set; }
        string IdPaziente { get; set; }
        DateTime? DataInizio { get; set; }
        string Certezza { get; set; }
        DateTime? DataAggiornamento { get; set; }
        IIdMw IdMedico { get; set; }
        string IdProblemaMw { get; set; }
        string DescrizioneAggiuntiva { get; set; }
        /// <summary>
        /// null here is distinct from false, so callers must decide how to treat an unanswered
        /// flag.
        /// </summary>
        bool? UsaDescrizioneAggiuntiva { get; set; }
        string Codifica { get; set; }
        string Classe { get; set; }
        string Stato { get; set; }
        string Modalita { get; set; }
        bool Evidenza { get; set; }
        DateTime? DataRegistrazione { get; set; }
        DateTime? DataFine { get; set; }
        string CodiceEsenzione { get; set; }
        string CodiceEsterno { get; set; }
        string Cluster { get; set; }
        List<StoriaClinica> ProblemiAggregati { get; set; }
        bool Stellato { get; set; }
        bool PianoInInfo { get; set; }
    }
}
namespace Beans.Interface
{
    public interface IQueueConsumerDao : IDisposable
    {
        void Vacuum();
        global::Beans.Commons.QueueEntry Create(global::Beans.Commons.QueueEntry Entry);
        global::Beans.Commons.QueueEntry Update(global::Beans.Commons.QueueEntry Entry);
        void UpdateHistory(global::Beans.Commons.QueueEntry Entry);
        void Delete(string Id);
        /// <summary>
        /// This overload filters by sent, warning and error flags together with an age cutoff in
        /// days. The overload below filters by project instead of by flags.
        /// </summary>
        void Delete(string Type, bool Sended, bool Warning, bool Error, int LastDayToPreserve);
        void Delete(string Type, int LastDayToPreserve, string ProjectName);
        void DeleteAllPrescriptionByProjectName(string ProjectName);
        global::Beans.Commons.QueueEntry Get(string Id);
        global::Beans.Commons.QueueEntry GetByProtocol(string Id);
        global::Beans.Commons.QueueEntry GetByProtocolAndProject(string Id, string Project);
        List<global::Beans.Commons.ResponseHistoryEntry> GetRHEntry(string Id);
        void CheckDb();
        /// <summary>
        /// Every filter is a list, and the results come back as QueueEntry objects from
        /// Beans.Commons. This interface extends IDisposable, so the caller that obtains the DAO
        /// must dispose it.
        /// </summary>
        List<global::Beans.Commons.QueueEntry> Get(List<string> Projects, List<string> Statuses, List<string> RecordTypes, List<IdMwUser> UsersIdMw, List<string> CertificateNames, List<string> OrderBy, List<DateTime> IntervalDates, List<string> SubTypes);
        int GetCount(List<string> Statuses, List<IdMwUser> Users, List<string> RecordTypes);
        /// <summary>
        /// SubTypes defaults to null, so calls written for the four-list overload still compile
        /// against this one.
        /// </summary>
        int GetCount(List<string> Statuses, List<IdMwUser> Users, List<string> RecordTypes, List<string> Projects, List<string> SubTypes = null);
    }
}
namespace Beans.Interface
{
    using Eu.Teltaza.MilleCommons.Beans;

    /// <summary>
    /// Implementations hold disposable resources. Callers should wrap each use in using so that
    /// they are released even when a query throws.
    /// </summary>
    public interface IQueueDao: IDisposable
    {
        string GeNotaAifa(string idNota);
        QueueRow FindById(string id);
        IList<QueueRow> FindAllQueueRow(List<string> prescriptionList, string patientId);
        IList<QueueRow> FindAllQueueRow(List<string> idList);
        IList<QueueRow> FindAll();
        QueueRow Push(QueueRow queueRow);
        /// <summary>
        /// The dictionary names the columns to write and their DbType. This limits the update to
        /// those fields, unlike the whole-row overload below.
        /// </summary>
        QueueRow Update(QueueRow queueRow, Dictionary<string, DbType> columns);
        void Update(QueueRow queueRow, string propertyName);
        void Update(QueueRow queueRow);
        bool Delete(string prescription_id, string patient_id, string note);
        bool Discard(string id);
        bool Discard(QueueRow queueRow);
        /// <summary>
        /// The day count is an age cutoff. The two overloads below apply it separately to
        /// dematerialised and non-dematerialised prescriptions.
        /// </summary>
        void Discard(int dayToPreserve);
        void DiscardDematPrescriptions(int daysToPreserve);
        void DiscardNoDematPrescriptions(int dayToPreserve);
        void Discard(PrescriptionStatus status, IdMwUser senderIdMw);
        int ExecuteNonQuerySQL(string sql);
        object ExecuteScalarSQL(string sql);
        List<QueueRow> GetNotPrintedList(IdMwUser id_current_user_mw, bool demat);
        List<QueueRow> GetList(PrescriptionStatus status);
        List<QueueRow> GetList(PrescriptionStatus status, IdMwUser receiverIdMw);
        List<QueueRow> GetList(bool Today, PrescriptionStatus status, IdMwUser receiverIdMw, string projectName);
        List<QueueRow> GetList(bool Today, PrescriptionStatus status_1, PrescriptionStatus status_2, IdMwUser receiverIdMw, string projectName);
        List<QueueRow> GetList(bool Today, PrescriptionStatus status_1, PrescriptionStatus status_2);
        List<QueueRow> GetListBySender(bool Today, PrescriptionStatus status, IdMwUser senderIdMw, string projectName);
        /// <summary>
        /// printedStatus is an int, not a bool, so more than two print states can be passed.
        /// mounthBefore and limit are plain counts whose meaning at zero is set by the
        /// implementation.
        /// </summary>
        List<QueueRow> GetList(bool Today, List<PrescriptionStatus> status, List<IdMwUser> receiverIdMw, string projectName, string patient_id, int printedStatus, int mounthBefore, int limit);
        /// <summary>
        /// start and end bound the period explicitly. This is an alternative to the
        /// Today/mounthBefore form of the overload above.
        /// </summary>
        List<QueueRow> GetList(List<PrescriptionStatus> status, List<IdMwUser> receiverIdMw, string projectName, string patient_id, int printedStatus, DateTime start, DateTime end, int limit);
        List<QueueRow> GetList(bool Today, PrescriptionStatus status);        
        List<QueueRow> GetList(User receiver);
        List<QueueRow> GetList(IdMwUser receiverIdMw);        
        List<QueueRow> GetList(string fieldName, string fieldValue, DbType fieldType);
        List<QueueRow> GetWaitingPrescriptionListFromSecretary(PrescriptionStatus status, IdMwUser receiverIdMw, string patient_id);
        List<QueueRow> GetList(string fieldName, string fieldValue, DbType fieldType, IdMwUser receiverIdMw);
        List<QueueRow> GetNotDeletedList(IdMwUser receiverIdMw);
        List<Paziente> GetPazienti(string cognome, string nome, string codice_fiscale, string sesso);
        QueueRow SelectSingleByField(string fieldName, string fieldValue, DbType fieldType);
        int GetWaitingPrescriptionFromReceiver(IdMwUser receiverIdMw);
        int GetWaitingPrescription(PrescriptionStatus status, IdMwUser receiverIdMw);
        int GetPendingPrescription(PrescriptionStatus status, IdMwUser senderIdMw);
        int GetWaitingPrescriptionFromSecretary(PrescriptionStatus status, IdMwUser receiverIdMw);
        QueueRow FindByIup(string iup);
        QueueRow FindByNre(string nre);
        PrescriptionStatus GetPrescriptionStatus(string id);
        bool GetPrescriptionPrintedStatus(string id);
    }
    
}
namespace Beans.Interface
{
    public interface IReazione
    {
        string Id { get; set; }
        DateTime? DataInizio { get; set; }
        DateTime? DataAggiornamento { get; set; }
        string IdPaziente { get; set; }
        IIdMw IdMedico { get; set; }
        string Codice { get; set; }
        string Descrizione { get; set; }
        string CodiceAtc { get; set; }
        string CodicePa { get; set; }
        string Reazione { get; set; }

        bool Rilevante { get; set; }

        /// <summary>
        /// This property has a getter only. Its value is derived by the implementing type and
        /// cannot be assigned through this interface.
        /// </summary>
        TipoCodice CodiceTipo { get; }
    }
}
namespace Beans.Interface
{
    using Eu.Teltaza.MilleCommons.Beans;

    public interface IUserDao: IDisposable
    {
        User FindById(IdMwUser idMw);
        List<User> FindAll();
        IList<User> GetList(TipoUtente role);        
        /// <summary>
        /// The syncOnlyMWData flag selects a narrower update. The returned User is the value
        /// callers should keep using.
        /// </summary>
        User SaveOrUpdateFromMW(User user, bool syncOnlyMWData);
        /// <summary>
        /// The result is a list, so one user may resolve to several IdMw identities through
        /// figures. The _Fi_Medi variant below is a separate lookup with the same signature.
        /// </summary>
        List<IdMwUser> GetUserIdMwListFromFigure(IdMwUser userId);
        List<IdMwUser> GetUserIdMwListFromFigure_Fi_Medi(IdMwUser userId);
    }
}
namespace Beans.Schede
{
    /// <summary>
    /// NON_REGISTRATO is first so that default(SchedaDiabetologica_Fumo) means "not recorded"
    /// rather than NO. Keep it at value 0.
    /// </summary>
    public enum SchedaDiabetologica_Fumo
    {
        NON_REGISTRATO,
        NO,
        SI
    }
}
namespace Beans.Schede
{
    /// <summary>
    /// NON_REGISTRATO = 0 is the default for an unset field. Append new management types after
    /// ALTRO so existing values keep their numbers.
    /// </summary>
    public enum SchedaDiabetologica_Gestione
    {
        NON_REGISTRATO,
        CAD_PUBBLICO,
        CAD_PRIVATO,
        MMG,
        CAD_PUBBLICO_MMG,
        CAD_PRIVATO_MMG,
        ALTRO
    }
}
namespace Beans.Schede
{
    /// <summary>
    /// NESSUNO = 0 is what an unset field holds. Terapia_insulinica is 2 and
    /// Associazioni_precostituite is 9. Appending keeps these numbers stable.
    /// </summary>
    public enum SchedaDiabetologica_Terapia
    {
        NESSUNO,
        SOLO_DIETA,
        Terapia_insulinica,
        Ipogl_orali_e_insulina,
        Metformina,
        Sulfaniluree,
        Glinidi,
        Acarbose,
        Glitazoni,
        Associazioni_precostituite
    }
}
namespace Beans.Schede
{
    /// <summary>
    /// NON_REGISTRATO = 0 is the unset value, so TIPO_1 is 1 and TIPO_2 is 2. Their numbers match
    /// their names only while this order is kept.
    /// </summary>
    public enum SchedaDiabetologica_TipoDiabete
    {
        NON_REGISTRATO,
        TIPO_1,
        TIPO_2,
        SECONDARIO
    }
}
namespace Beans.x1v1_rpc_server
{
    /// <summary>
    /// Call_SJava_V_O_W returns a uint handle, and the other Call_Java_ methods take it as their
    /// first argument. A handle from that call must exist before any of them is used. The suffix
    /// letters are part of the method names. Callers must use them exactly as written.
    /// </summary>
    public interface IX1V1Service
    {
        bool Init_JavaVM_File(string fileconf);
        bool Free_JavaVM();
        uint Call_SJava_V_O_W(string classe, string funzione);
        bool Call_Java_V_B_W(uint handle, string funzione);
        bool Call_Java_SS_B_W(uint handle, string funzione, string param1, string param2);
        string Call_Java_SS_S_W(uint handle, string funzione, string param1, string param2);
        int Call_Java_SS_I_W(uint handle, string funzione, string param1, string param2);
        string Call_Java_SSS_S_W(uint handle, string funzione, string param1, string param2, string param3);
        int Call_Java__I_W(uint handle, string funzione);
        string Call_Java__S_W(uint handle, string funzione);
        bool Call_Java_S_B_W(uint handle, string funzione, string param1);
    }
}
