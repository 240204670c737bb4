/*
 * Models a medical certificate as a tree of mutable beans rooted at Inail_CertificatoMedico, which
 * groups doctor, certificate, employer, worker and event sections. Each constructor builds every
 * nested section object and sets text fields to empty strings. A new tree can therefore be filled
 * by walking property paths without null checks, while dates and coded answers (FMType?,
 * SINOType?, PCDType?) stay null until assigned. Cases that vary in shape, such as prognosis,
 * hospitalisation and after-effects, are separate small classes behind iPrognosi, iRicovero and
 * iPostumi, and the chosen class itself marks the case.
 */
using System;

namespace Beans
{
    public class Inail_CertificatoMedico
    {
        /// <summary>
        /// Eager construction means a path such as
        /// cert.Lavoratore.Anagrafica.DatiComunali.NomeComune is writable right after new.
        /// LavoratoreType and the other sections build their own children in turn.
        /// </summary>
        public Inail_CertificatoMedico()
        {
            this._Medico = new DatiMedicoType();
            this._DatiCertificato = new DatiCertificatoType();
            this._DatoreLavoro = new DatoreLavoroType();
            this._Lavoratore = new LavoratoreType();
            this._Evento = new EventoType();
        }

        private DatiMedicoType _Medico;
        private DatiCertificatoType _DatiCertificato;
        private DatoreLavoroType _DatoreLavoro;
        private LavoratoreType _Lavoratore;
        private EventoType _Evento;

        /// <summary>
        /// All section setters accept any value, including null. Replacing a section discards the
        /// pre-built one, and a null here makes any chained access below it throw
        /// NullReferenceException.
        /// </summary>
        public DatiMedicoType Medico
        { get => _Medico; set { _Medico = value; } }
        public DatiCertificatoType DatiCertificato
        { get => _DatiCertificato; set { _DatiCertificato = value; } }
        public DatoreLavoroType DatoreLavoro
        { get => _DatoreLavoro; set { _DatoreLavoro = value; } }
        public LavoratoreType Lavoratore
        { get => _Lavoratore; set { _Lavoratore = value; } }
        public EventoType Evento
        { get => _Evento; set { _Evento = value; } }
    }

    public class AnagraficaType
    {
        /// <summary>
        /// Text fields start empty, while Sesso and DataNascita start null, so "unknown" for these
        /// two is null rather than the first enum value or a default date.
        /// </summary>
        public AnagraficaType()
        {
            _CodiceFiscale = string.Empty;
            _Cognome = string.Empty;
            _Nome = string.Empty;
            _Sesso = null;
            _DataNascita = null;
            // Each AnagraficaType owns its own DatiComunaliType instance, so its municipality
            // fields can be set at once.
            _DatiComunali = new DatiComunaliType();
            _Cittadinanza = string.Empty;
            _Email = string.Empty;
            _PEC = string.Empty;
        }

        private string _CodiceFiscale;
        private string _Cognome;
        private string _Nome;
        private FMType? _Sesso;
        private DateTime? _DataNascita;
        private DatiComunaliType _DatiComunali;
        private string _Cittadinanza;
        private string _Email;
        private string _PEC;

        public string CodiceFiscale
        { get => _CodiceFiscale; set { _CodiceFiscale = value; } }
        public string Cognome
        { get => _Cognome; set { _Cognome = value; } }
        public string Nome
        { get => _Nome; set { _Nome = value; } }
        public FMType? Sesso
        { get => _Sesso; set { _Sesso = value; } }
        public DateTime? DataNascita
        { get => _DataNascita; set { _DataNascita = value; } }
        public DatiComunaliType DatiComunali
        { get => _DatiComunali; set { _DatiComunali = value; } }
        public string Cittadinanza
        { get => _Cittadinanza; set { _Cittadinanza = value; } }
        public string Email
        { get => _Email; set { _Email = value; } }
        public string PEC
        { get => _PEC; set { _PEC = value; } }
    }

    /// <summary>
    /// Used by AnagraficaType, ResidenzaLavoratoreType, DomicilioLavoratoreType,
    /// DomicilioCureLavoratoreType and EventoType. Each owner creates a separate instance, so
    /// editing one does not affect another unless the same instance is assigned through a setter.
    /// </summary>
    public class DatiComunaliType
    {
        public DatiComunaliType()
        {
            _NomeComune = string.Empty;
            _CodiceISTAT = string.Empty;
            _Nazione = string.Empty;
            _siglaProvincia = string.Empty;
            _ComuneEstero = string.Empty;
        }

        private string _NomeComune;
        private string _CodiceISTAT;
        private string _Nazione;
        private string _siglaProvincia;
        private string _ComuneEstero;

        public string NomeComune
        { get => _NomeComune; set { _NomeComune = value; } }
        public string CodiceISTAT
        { get => _CodiceISTAT; set { _CodiceISTAT = value; } }
        public string Nazione
        { get => _Nazione; set { _Nazione = value; } }
        public string SiglaProvincia
        { get { return _siglaProvincia; } set { _siglaProvincia = value; } }
        public string ComuneEstero
        { get => _ComuneEstero; set { _ComuneEstero = value; } }
    }

    public class DatiMedicoType
    {
        /// <summary>
        /// Unlike the other constructors, this one assigns through the properties instead of the
        /// fields. The result is the same: all three start as empty strings.
        /// </summary>
        public DatiMedicoType()
        {
            this.CodiceFiscale = string.Empty;
            this.Cognome = string.Empty;
            this.Nome = string.Empty;
        }
        private string _CodiceFiscale;
        private string _Cognome;
        private string _Nome;

        public string CodiceFiscale
        { get => _CodiceFiscale; set { _CodiceFiscale = value; } }
        public string Cognome
        { get => _Cognome; set { _Cognome = value; } }
        public string Nome
        { get => _Nome; set { _Nome = value; } }
    }

    public class DatiCertificatoType
    {
        /// <summary>
        /// Strings start empty and nullable values start null. Prognosi and Ricovero also start
        /// null: unlike the other sections, no variant is pre-built, so a caller must assign one of
        /// the iPrognosi and iRicovero classes below before reading through them.
        /// </summary>
        public DatiCertificatoType()
        {
            _IdentificativoCertificatoUtente = string.Empty;
            _CodiceIstat = string.Empty;
            _DataVisita = null;
            _DataRilascio_perPDF = null;
            _MalattiaInfettiva = null;
            _DataDecesso = null;
            _AutopsiaGiudiziaria = null;
            _RiscontroDiagnostico = null;
            _TipoCertificato = null;
            _EsameObiettivo = string.Empty;
            _EsitoLesioni = null;
            _DescrizioneEsitoLesioni = string.Empty;
            _InvaliditaRiconosciute = null;
            _DescrizioneInvaliditaRiconosciute = string.Empty;
            _Diagnosi = string.Empty;
            _Prognosi = null;
            _Prescrizioni = string.Empty;
            _OsservazioniMedico = string.Empty;
            _InabilitaPermanente = null;
            _Ricovero = null;
            // NomeComune starts null, unlike the empty-string default of the other text fields
            // here and of EventoType.NomeComuneEvento, so readers must allow for null.
            _nomeComune = null;
        }

        private string _IdentificativoCertificatoUtente;
        private string _CodiceIstat;
        private DateTime? _DataVisita;
        private DateTime? _DataRilascio_perPDF;
        private SINOType? _MalattiaInfettiva;
        private DateTime? _DataDecesso;
        private SINOType? _AutopsiaGiudiziaria;
        private SINOType? _RiscontroDiagnostico;
        /// <summary>
        /// Null means no certificate kind chosen yet; it is not a default PCDType value.
        /// </summary>
        private PCDType? _TipoCertificato;
        private string _EsameObiettivo;
        private SINOType? _EsitoLesioni;
        private string _DescrizioneEsitoLesioni;
        private SINOType? _InvaliditaRiconosciute;
        private string _DescrizioneInvaliditaRiconosciute;
        private SINOType? _InabilitaPermanente;
        private string _Diagnosi;

        /// <summary>
        /// This holds one of PrognosiNormale, AssenzaPrognosi or PrognosiRiservata. The concrete
        /// type is what tells the cases apart, since AssenzaPrognosi carries no data at all.
        /// </summary>
        private iPrognosi _Prognosi;
        private string _Prescrizioni;
        private string _OsservazioniMedico;

        /// <summary>
        /// This holds either Ricoverato or StrutturaRicovero; both expose their content only
        /// through GetValue.
        /// </summary>
        private iRicovero _Ricovero;
        private string _nomeComune;

        public string IdentificativoCertificatoUtente
        { get => _IdentificativoCertificatoUtente; set { _IdentificativoCertificatoUtente = value; } }
        public string CodiceIstat
        { get => _CodiceIstat; set { _CodiceIstat = value; } }
        public DateTime? DataVisita
        { get => _DataVisita; set { _DataVisita = value; } }
        public DateTime? DataRilascio_perPDF
        { get => _DataRilascio_perPDF; set { _DataRilascio_perPDF = value; } }
        public SINOType? AutopsiaGiudiziaria
        { get => _AutopsiaGiudiziaria; set { _AutopsiaGiudiziaria = value; } }
        public SINOType? RiscontroDiagnostico
        { get => _RiscontroDiagnostico; set { _RiscontroDiagnostico = value; } }
        public SINOType? MalattiaInfettiva
        { get => _MalattiaInfettiva; set { _MalattiaInfettiva = value; } }
        public DateTime? DataDecesso
        { get => _DataDecesso; set { _DataDecesso = value; } }
        public PCDType? TipoCertificato
        { get => _TipoCertificato; set { _TipoCertificato = value; } }
        public string EsameObiettivo
        { get => _EsameObiettivo; set { _EsameObiettivo = value; } }
        public SINOType? EsitoLesioni
        { get => _EsitoLesioni; set { _EsitoLesioni = value; } }
        public string DescrizioneEsitoLesioni
        { get => _DescrizioneEsitoLesioni; set { _DescrizioneEsitoLesioni = value; } }
        public SINOType? InvaliditaRiconosciute
        { get => _InvaliditaRiconosciute; set { _InvaliditaRiconosciute = value; } }
        public string DescrizioneInvaliditaRiconosciute
        { get => _DescrizioneInvaliditaRiconosciute; set { _DescrizioneInvaliditaRiconosciute = value; } }
        public SINOType? InabilitaPermanente
        { get => _InabilitaPermanente; set { _InabilitaPermanente = value; } }
        public string Diagnosi
        { get => _Diagnosi; set { _Diagnosi = value; } }
        public iPrognosi Prognosi
        { get => _Prognosi; set { _Prognosi = value; } }
        public string Prescrizioni
        { get => _Prescrizioni; set { _Prescrizioni = value; } }
        public string OsservazioniMedico
        { get => _OsservazioniMedico; set { _OsservazioniMedico = value; } }
        public iRicovero Ricovero
        { get => _Ricovero; set { _Ricovero = value; } }
        public string NomeComune
        { get => _nomeComune; set { _nomeComune = value; } }
    }

    /// <summary>
    /// Both dates start null, and nothing here checks that DataFinePrognosi falls on or after
    /// DataInizioPrognosi.
    /// </summary>
    public class PrognosiNormale : iPrognosi
    {
        public PrognosiNormale()
        {
            _DataInizioPrognosi = null;
            _DataFinePrognosi = null;
        }

        private DateTime? _DataInizioPrognosi;
        private DateTime? _DataFinePrognosi;

        public DateTime? DataInizioPrognosi { get => _DataInizioPrognosi; set { _DataInizioPrognosi = value; } }
        public DateTime? DataFinePrognosi { get => _DataFinePrognosi; set { _DataFinePrognosi = value; } }
    }

    /// <summary>
    /// An empty marker class: assigning an instance of it, rather than any field, is what records
    /// this case.
    /// </summary>
    public class AssenzaPrognosi : iPrognosi
    {
    }

    /// <summary>
    /// This variant keeps a SINOType? flag and a start date but has no end date, unlike
    /// PrognosiNormale.
    /// </summary>
    public class PrognosiRiservata : iPrognosi
    {
        public PrognosiRiservata()
        {
            _PrognosiR = null;
            _DataInizioPrognosi = null;
        }

        private SINOType? _PrognosiR;
        private DateTime? _DataInizioPrognosi;

        public SINOType? PrognosiR { get => _PrognosiR; set { _PrognosiR = value; } }
        public DateTime? DataInizioPrognosi { get => _DataInizioPrognosi; set { _DataInizioPrognosi = value; } }
    }

    public class Ricoverato : iRicovero
    {
        /// <summary>
        /// Returns the constant "N" on every call; the class holds no state.
        /// </summary>
        public string GetValue()
        {
            return "N";
        }
    }

    /// <summary>
    /// There is no setter, so the value is fixed at construction.
    /// </summary>
    public class StrutturaRicovero : iRicovero
    {
        private string _strutturaRicovero;

        public StrutturaRicovero(string struttura)
        {
            _strutturaRicovero = struttura;
        }

        /// <summary>
        /// Returns the constructor argument unchanged, including null or empty.
        /// </summary>
        public string GetValue()
        {
            return _strutturaRicovero;
        }
    }

    /// <summary>
    /// This is the base address shape. DomicilioLavoratoreType adds telephone contacts and
    /// DomicilioCureLavoratoreType adds Presso; the remaining fields match across all three.
    /// </summary>
    public class ResidenzaLavoratoreType
    {
        public ResidenzaLavoratoreType()
        {
            _Indirizzo = string.Empty;
            _CAP = string.Empty;
            _DatiComunali = new DatiComunaliType();
            _Civico = string.Empty;
            _ASL = string.Empty;
        }

        private string _Indirizzo;
        private string _CAP;
        private DatiComunaliType _DatiComunali;
        private string _Civico;
        private string _ASL;

        public string Indirizzo { get => _Indirizzo; set { _Indirizzo = value; } }
        public string CAP { get => _CAP; set { _CAP = value; } }
        public DatiComunaliType DatiComunali { get => _DatiComunali; set { _DatiComunali = value; } }
        public string Civico { get => _Civico; set { _Civico = value; } }
        public string ASL { get => _ASL; set { _ASL = value; } }
    }

    public class DomicilioLavoratoreType
    {
        public DomicilioLavoratoreType()
        {
            _Indirizzo = string.Empty;
            _CAP = string.Empty;
            _DatiComunali = new DatiComunaliType();
            _Civico = string.Empty;
            _ASL = string.Empty;
            // RecapitiTelefoniciType builds both of its TelefonoType children, so
            // domicilio.RecapitoTelefonico.Cellulare.Numero can be assigned on a new instance.
            _RecapitoTelefonico = new RecapitiTelefoniciType();
        }

        private string _Indirizzo;
        private string _CAP;
        private DatiComunaliType _DatiComunali;
        private string _Civico;
        private string _ASL;
        private RecapitiTelefoniciType _RecapitoTelefonico;

        public string Indirizzo { get => _Indirizzo; set { _Indirizzo = value; } }
        public string CAP { get => _CAP; set { _CAP = value; } }
        public DatiComunaliType DatiComunali { get => _DatiComunali; set { _DatiComunali = value; } }
        public string Civico { get => _Civico; set { _Civico = value; } }
        public string ASL { get => _ASL; set { _ASL = value; } }
        public RecapitiTelefoniciType RecapitoTelefonico { get => _RecapitoTelefonico; set => _RecapitoTelefonico = value; }
    }

    public class DomicilioCureLavoratoreType
    {
        public DomicilioCureLavoratoreType()
        {
            _Indirizzo = string.Empty;
            _CAP = string.Empty;
            _DatiComunali = new DatiComunaliType();
            _Civico = string.Empty;
            _ASL = string.Empty;
            _Presso = string.Empty;
        }

        private string _Indirizzo;
        private string _CAP;
        private DatiComunaliType _DatiComunali;
        private string _Civico;
        private string _ASL;
        private string _Presso;

        public string Indirizzo { get => _Indirizzo; set { _Indirizzo = value; } }
        public string CAP { get => _CAP; set { _CAP = value; } }
        public DatiComunaliType DatiComunali { get => _DatiComunali; set { _DatiComunali = value; } }
        public string Civico { get => _Civico; set { _Civico = value; } }
        public string ASL { get => _ASL; set { _ASL = value; } }
        /// <summary>
        /// This is the only field that sets DomicilioCureLavoratoreType apart from the residence
        /// address shape.
        /// </summary>
        public string Presso { get => _Presso; set => _Presso = value; }
    }

    public class RecapitiTelefoniciType
    {
        public RecapitiTelefoniciType()
        {
            // Telefono and Cellulare are distinct instances, so writing one number never changes
            // the other.
            _Telefono = new TelefonoType();
            _Cellulare = new TelefonoType();
        }

        private TelefonoType _Telefono;
        private TelefonoType _Cellulare;

        public TelefonoType Telefono { get => _Telefono; set { _Telefono = value; } }
        public TelefonoType Cellulare { get => _Cellulare; set { _Cellulare = value; } }
    }

    public class TelefonoType
    {
        public TelefonoType()
        {
            // Prefix and number are kept as separate strings with no format check; both default to
            // empty.
            _PrefissoInternazionale = string.Empty;
            _Numero = string.Empty;
        }
        
        private string _PrefissoInternazionale;
        private string _Numero;

        public string PrefissoInternazionale { get => _PrefissoInternazionale; set { _PrefissoInternazionale = value; } }
        public string Numero { get => _Numero; set { _Numero = value; } }
    }

    public class LavoratoreType
    {
        /// <summary>
        /// Builds the personal data section and all three address sections, each of which creates
        /// its own DatiComunaliType.
        /// </summary>
        public LavoratoreType()
        {
            _Anagrafica = new AnagraficaType();
            _DomicilioLavoratore = new DomicilioLavoratoreType();
            _ResidenzaLavoratore = new ResidenzaLavoratoreType();
            _DomicilioCureLavoratore = new DomicilioCureLavoratoreType();
        }

        private AnagraficaType _Anagrafica;
        private DomicilioLavoratoreType _DomicilioLavoratore;
        private ResidenzaLavoratoreType _ResidenzaLavoratore;
        private DomicilioCureLavoratoreType _DomicilioCureLavoratore;

        public AnagraficaType Anagrafica
        { get => _Anagrafica; set { _Anagrafica = value; } }
        public DomicilioLavoratoreType DomicilioLavoratore
        { get => _DomicilioLavoratore; set { _DomicilioLavoratore = value; } }
        public ResidenzaLavoratoreType ResidenzaLavoratore
        { get => _ResidenzaLavoratore; set { _ResidenzaLavoratore = value; } }
        public DomicilioCureLavoratoreType DomicilioCureLavoratore
        { get => _DomicilioCureLavoratore; set { _DomicilioCureLavoratore = value; } }

    }

    public class EventoType
    {
        public EventoType()
        {
            _DatiComunali = new DatiComunaliType();
            _Indirizzo = string.Empty;
            _Civico = string.Empty;
            // This starts as an empty string, whereas DatiCertificatoType.NomeComune starts null.
            _nomeComuneEvento = string.Empty;
            _DataEvento = null;
            _OraEvento = null;
            _LuogoEvento = string.Empty;
            _DataAbbandonoLavoro = null;
            _OraAbbandonoLavoro = null;
            _CauseCircostanze = string.Empty;
            _Accertamenti = string.Empty;
        }
        private DatiComunaliType _DatiComunali;
        private string _Indirizzo;
        private string _Civico;
        private string _nomeComuneEvento;
        private DateTime? _DataEvento;
        /// <summary>
        /// Date and time are kept in separate DateTime? fields for both the event and the work
        /// abandonment. Nothing here links the date part of an Ora field to its matching Data
        /// field.
        /// </summary>
        private DateTime? _OraEvento;
        private string _LuogoEvento;
        private DateTime? _DataAbbandonoLavoro;
        private DateTime? _OraAbbandonoLavoro;
        private string _CauseCircostanze;
        private string _Accertamenti;

        public DatiComunaliType DatiComunali
        { get => _DatiComunali; set { _DatiComunali = value; } }
        public string Indirizzo
        { get => _Indirizzo; set { _Indirizzo = value; } }
        public string Civico
        { get => _Civico; set { _Civico = value; } }
        public string LuogoEvento
        { get => _LuogoEvento; set { _LuogoEvento = value; } }
        public DateTime? DataEvento
        { get => _DataEvento; set { _DataEvento = value; } }
        public DateTime? OraEvento
        { get => _OraEvento; set { _OraEvento = value; } }
        public string NomeComuneEvento
        { get => _nomeComuneEvento; set { _nomeComuneEvento = value; } }
        public DateTime? DataAbbandonoLavoro
        { get => _DataAbbandonoLavoro; set { _DataAbbandonoLavoro = value; } }
        public DateTime? OraAbbandonoLavoro
        { get => _OraAbbandonoLavoro; set { _OraAbbandonoLavoro = value; } }
        public string CauseCircostanze
        { get => _CauseCircostanze; set { _CauseCircostanze = value; } }
        public string Accertamenti
        { get => _Accertamenti; set { _Accertamenti = value; } }
    }

    /// <summary>
    /// A fixed-value iPostumi: the constructor stores "N" and there is no setter, so GetPostumi
    /// always returns it.
    /// </summary>
    public class Postumi : iPostumi
    {
        private string valore;
        public Postumi()
        {
            this.valore = "N";
        }

        public string GetPostumi()
        {
            return this.valore;
        }
    }

    /// <summary>
    /// Carries caller-supplied text instead of the fixed value held by Postumi.
    /// </summary>
    public class DescrizionePostumi : iPostumi
    {
        private string valore;
        public DescrizionePostumi(string v)
        {
            this.valore = v;
        }

        /// <summary>
        /// Returns the constructor argument as given, with no null or empty check.
        /// </summary>
        public string GetPostumi()
        {
            return this.valore;
        }
    }

    public class DatoreLavoroType
    {
        /// <summary>
        /// Builds the employer's DomicilioType so its address fields can be set at once.
        /// </summary>
        public DatoreLavoroType()
        {
            _RagioneSociale = string.Empty;
            _Domicilio = new DomicilioType();
            _MansioneAttuale = string.Empty;
        }
        private string _RagioneSociale;
        private DomicilioType _Domicilio;
        private string _MansioneAttuale;

        public string RagioneSociale
        { get => _RagioneSociale; set { _RagioneSociale = value; } }
        public DomicilioType Domicilio
        { get => _Domicilio; set { _Domicilio = value; } }
        public string MansioneAttuale
        { get => _MansioneAttuale; set { _MansioneAttuale = value; } }
    }

    /// <summary>
    /// Unlike the worker address types, this holds CodiceISTAT as a plain string instead of a
    /// DatiComunaliType, and spells the postcode property Cap rather than CAP.
    /// </summary>
    public class DomicilioType
    {
        public DomicilioType()
        {
            _Indirizzo = string.Empty;
            _Cap = string.Empty;
            _CodiceISTAT = string.Empty;
            _Civico = string.Empty;
            _ASL = string.Empty;
        }
        private string _Indirizzo;
        private string _Cap;
        private string _CodiceISTAT;
        private string _Civico;
        private string _ASL;
        public string Indirizzo
        { get => _Indirizzo; set { _Indirizzo = value; } }
        public string Cap
        { get => _Cap; set { _Cap = value; } }
        public string CodiceISTAT
        { get => _CodiceISTAT; set { _CodiceISTAT = value; } }
        public string Civico
        { get => _Civico; set { _Civico = value; } }
        public string ASL
        { get => _ASL; set { _ASL = value; } }
    }
}

namespace Beans
{
    public class NazioneCittadinanza
    {        
        /// <summary>
        /// The parameterless form gives all four fields as empty strings.
        /// </summary>
        public NazioneCittadinanza()
        {
            _Sigla = string.Empty;
            _CodiceBelfiore = string.Empty;
            _Denominazione = string.Empty;
            _Cittadinanza = string.Empty;
        }
        /// <summary>
        /// The arguments are stored as given, null included. All four are strings, so passing them
        /// in the wrong order compiles but silently fills the wrong fields.
        /// </summary>
        public NazioneCittadinanza(string sigla, string codiceBelfiore, string denominazione, string cittadinanza)
        {
            _Sigla = sigla;
            _CodiceBelfiore = codiceBelfiore;
            _Denominazione = denominazione;
            _Cittadinanza = cittadinanza;
        }

        private string _Sigla;
        private string _CodiceBelfiore;
        private string _Denominazione;
        private string _Cittadinanza;

        public string Sigla
        { get => _Sigla; set { _Sigla = value; } }
        public string CodiceBelfiore
        { get => _CodiceBelfiore; set { _CodiceBelfiore = value; } }
        public string Denominazione
        { get => _Denominazione; set { _Denominazione = value; } }
        public string Cittadinanza
        { get => _Cittadinanza; set { _Cittadinanza = value; } }
    }
}
