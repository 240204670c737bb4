/*
 * Holds the data of a medical certificate as plain mutable objects. These cover personal details,
 * municipality data, the compiling doctor, the certificate content, the prognosis and
 * hospitalization variants, and the worker's residence, domicile and care address. Most classes
 * keep values in private backing fields behind get/set properties that do no validation, so any
 * value, null included, can be assigned. Constructors set a known starting state: text empty,
 * optional dates and flags null, and nested address and phone objects newly created. Prognosis and
 * hospitalization are interface-typed slots that stay null until a caller stores one of the
 * variant classes defined here.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Inail;
using log4net;

namespace Inail.Resources
{
    #region Anagrafica

    /// <summary>
    /// Personal details of a person. The nullable Sesso and DataNascita let "not provided" (null)
    /// be told apart from any real value.
    /// </summary>
    public class AnagraficaType
    {  
        private String _codiceFiscale = String.Empty;

        public String CodiceFiscale
        {
            get => _codiceFiscale;
            set => _codiceFiscale = value;
        
        }

        private String _cognome=String.Empty;

        public String Cognome
        {
            get => _cognome;
            set => _cognome = value;
        
        }

        private String _nome = String.Empty;

        public String Nome
        {
            get => _nome;
            set => _nome = value;
        
        }

        private FMType? _sesso=null;

        public FMType? Sesso
        {
            get => _sesso;
            set => _sesso = value;
        
        }

        private DateTime? _dataNascita=null;

        public DateTime? DataNascita
        {
            get => _dataNascita;
            set => _dataNascita = value;
        
        }

        /// <summary>
        /// The constructor fills this with a new DatiComunaliType. The setter accepts null, after
        /// which chained reads such as DatiComunali.NomeComune throw NullReferenceException.
        /// </summary>
        private DatiComunaliType _datiComunali;

        public DatiComunaliType DatiComunali
        {
            get => _datiComunali;
            set => _datiComunali = value;
        
        }

        private String _cittadinanza = String.Empty;

        public String Cittadinanza
        {
            get => _cittadinanza;
            set => _cittadinanza = value;
        }


        private String _email=string.Empty;

        public String Email
        {
            get => _email;
            set => _email= value;
        }

        /// <summary>
        /// Unlike its siblings this field has no initializer. The constructor still sets it to
        /// String.Empty, so PEC reads "" and not null on a new instance.
        /// </summary>
        private String _pec;

        public String PEC
        {
            get => _pec;
            set => _pec = value;
        }


        /// <summary>
        /// Each instance gets its own DatiComunaliType, so editing one person's municipality never
        /// changes another's.
        /// </summary>
        public AnagraficaType()
        {
            _codiceFiscale = String.Empty;
            _cognome =  String.Empty;
            _nome = String.Empty;
            _sesso = null;
            _dataNascita = null;
            _datiComunali = new DatiComunaliType();
            _cittadinanza = String.Empty;
            _email = String.Empty;
            _pec = String.Empty;
        }
    }

    #endregion

    #region DatiComunali
    /// <summary>
    /// Municipality data shared in shape by AnagraficaType and the three address classes, each of
    /// which creates its own instance. Nothing here enforces which fields are filled together; all
    /// five start empty.
    /// </summary>
    public class DatiComunaliType
    {
        private String _nomeComune = String.Empty;

        public String NomeComune
        {
            get => _nomeComune;
            set => _nomeComune = value;
        }

        private String _codiceISTAT = String.Empty;

        public String CodiceISTAT
        {
            get => _codiceISTAT;
            set => _codiceISTAT = value;
        }


        private String _nazione = String.Empty;

        public String Nazione
        {
            get => _nazione;
            set => _nazione = value;
        }

        private String _siglaProvincia = String.Empty;

        public String SiglaProvincia 
        {
            get => _siglaProvincia ;
            set => _siglaProvincia  = value;
        }

        private String _comuneEstero = String.Empty;

        public String ComuneEstero 
        {
            get => _comuneEstero ;
            set => _comuneEstero  = value;
        }

        public DatiComunaliType()
        {
            _nomeComune = String.Empty; ;
            _codiceISTAT = String.Empty;
            _nazione = String.Empty;
            _siglaProvincia = String.Empty;
            _comuneEstero = String.Empty;
        }
    }

    #endregion


        #region DatiMedico
    /// <summary>
    /// I dati identificativi del medico Compilatore
   /// </summary>
    public class DatiMedicoType
    {
        private String _codiceFiscale = String.Empty;

        public String CodiceFiscale
        {
            get => _codiceFiscale;
            set => _codiceFiscale = value;
        }

        private String _cognome = String.Empty;

        public String Cognome
        {
            get => _cognome;
            set => _cognome = value;
        }

        private String _nome = String.Empty;

        public String Nome
        {
            get => _nome;
            set => _nome = value;
        }

        /// <summary>
        /// Assigns through the properties rather than the fields. Because the setters only store
        /// the value, the result matches the field initializers.
        /// </summary>
        public DatiMedicoType()
        {
            CodiceFiscale = String.Empty;
            Cognome = String.Empty;
            Nome = String.Empty; ;
        }
    }

    #endregion


   /// <summary>
    /// Dati Certificato
    /// </summary>
    public class DatiCertificatoType
    {
        private String _identificativoCertificatoUtente = String.Empty;

        public String IdentificativoCertificatoUtente
        {
            get => _identificativoCertificatoUtente;
            set => _identificativoCertificatoUtente = value;
        }

        private String _codiceIstat = String.Empty;

        public String CodiceIstat
        {
            get => _codiceIstat;
            set => _codiceIstat = value;
        }

        private DateTime? _dataVisita=null;

        public DateTime? DataVisita
        {
            get => _dataVisita;
            set => _dataVisita = value;
        }

        private DateTime? _dataRilascio = null;

        /// <summary>
        /// The property name differs from its backing field _dataRilascio, so look for both names
        /// when tracing where the release date is read or written.
        /// </summary>
        public DateTime? DataRilascio_perPDF
        {
            get => _dataRilascio;
            set => _dataRilascio = value;
        }

        /// <summary>
        /// Each SINOType? flag has three states: null when unset, or one of the enum values once a
        /// caller assigns it.
        /// </summary>
        private SINOType? _autopsiaGiudiziaria=null;

        public SINOType? AutopsiaGiudiziaria
        {
            get => _autopsiaGiudiziaria;
            set => _autopsiaGiudiziaria = value;
        }

        private SINOType? _riscontroDiagnostico=null;

        public SINOType? RiscontroDiagnostico
        {
            get => _riscontroDiagnostico;
            set => _riscontroDiagnostico = value;
        }


        private SINOType? _malattiainfettiva=null;

        public SINOType? MalattiaInfettiva
        {
            get => _malattiainfettiva;
            set => _malattiainfettiva = value;
        }

        private DateTime? _dataDecesso=null;

        public DateTime? DataDecesso
        {
            get => _dataDecesso;
            set => _dataDecesso = value;
        }
        private PCDType? _tipoCertificato = null;

        public PCDType? TipoCertificato
        {
            get => _tipoCertificato;
            set => _tipoCertificato = value;
        }

        private String _esameObiettivo = String.Empty;

        public String EsameObiettivo
        {
            get => _esameObiettivo;
            set => _esameObiettivo = value;
        }
        /// <summary>
        /// EsitoLesioni and DescrizioneEsitoLesioni are separate values. The description keeps its
        /// text whatever the flag holds, including null.
        /// </summary>
        private SINOType? _esitoLesioni=null;

        public SINOType? EsitoLesioni
        {
            get => _esitoLesioni;
            set => _esitoLesioni = value;
        }

        private String _descrizioneEsitoLesioni = string.Empty;

        public String DescrizioneEsitoLesioni
        {
            get => _descrizioneEsitoLesioni;
            set => _descrizioneEsitoLesioni = value;
        }
        /// <summary>
        /// InvaliditaRiconosciute is paired with DescrizioneInvaliditaRiconosciute in the same
        /// loose way: neither setter reads or changes the other.
        /// </summary>
        private SINOType? _invaliditaRiconosciute=null;

        public SINOType? InvaliditaRiconosciute
        {
            get => _invaliditaRiconosciute;
            set => _invaliditaRiconosciute = value;
        }

        private String _descrizioneInvaliditaRiconosciute = String.Empty;

        public String DescrizioneInvaliditaRiconosciute
        {
            get => _descrizioneInvaliditaRiconosciute;
            set => _descrizioneInvaliditaRiconosciute = value;
        }
        private String _diagnosi = String.Empty;

        public String Diagnosi
        {
            get => _diagnosi;
            set => _diagnosi = value;
        }

        private SINOType? _inabilitaPermanente=null;

        public SINOType? InabilitaPermanente
        {
            get => _inabilitaPermanente;
            set => _inabilitaPermanente = value;
        }

        /// <summary>
        /// The variant stored decides which data exists. PrognosiNormale carries start and end
        /// dates, PrognosiRiservata a flag and a start date, and AssenzaPrognosi nothing. Null
        /// means no variant has been chosen yet.
        /// </summary>
        private iPrognosi _prognosi=null;

        public iPrognosi Prognosi
        {
            get => _prognosi;
            set => _prognosi = value;
        }

        private String _prescrizioni = String.Empty;

        public String Prescrizioni
        {
            get => _prescrizioni;
            set => _prescrizioni = value;
        }

        private String _osservazioniMedico = String.Empty;

        public String OsservazioniMedico
        {
            get => _osservazioniMedico;
            set => _osservazioniMedico = value;
        }
        /// <summary>
        /// Null until a Ricoverato or a StrutturaRicovero is assigned. The two give different
        /// GetValue results, a fixed marker or a facility name.
        /// </summary>
        private iRicovero _ricovero=null;

        public iRicovero Ricovero
        {
            get => _ricovero;
            set => _ricovero = value;
        }

        /// <summary>
        /// This field has no initializer and the constructor sets it to null. A new instance
        /// therefore returns null from NomeComune, unlike the other strings in this class, which
        /// start empty; string.IsNullOrEmpty covers both.
        /// </summary>
        private string _nomeComuneForm;

        public string NomeComune
        {
            get => _nomeComuneForm;
            set => _nomeComuneForm = value;
        }
       


        /// <summary>
        /// Resets every field to its starting value. Prognosi and Ricovero stay null, so readers
        /// must null-check them before use.
        /// </summary>
        public DatiCertificatoType()
        {
            _identificativoCertificatoUtente = String.Empty;
            _codiceIstat = String.Empty;
            _dataVisita = null;
            _dataRilascio = null;
            _malattiainfettiva = null;
            _dataDecesso =null;
            _autopsiaGiudiziaria=null;
            _riscontroDiagnostico = null ;
            _tipoCertificato = null;
            _esameObiettivo = String.Empty;
            _esitoLesioni =null;
            _descrizioneEsitoLesioni = String.Empty;
            _invaliditaRiconosciute = null;
            _descrizioneInvaliditaRiconosciute = String.Empty;
            _diagnosi = String.Empty;
            _inabilitaPermanente = null;
            _prognosi = null;
            _prescrizioni = String.Empty;
            _osservazioniMedico = String.Empty;
            _ricovero = null;
            _nomeComuneForm = null;
        }
    }

    #region Prognosi
    /// <summary>
    /// Both dates are nullable and independent; nothing checks that DataFinePrognosi falls on or
    /// after DataInizioPrognosi.
    /// </summary>
    public class PrognosiNormale : iPrognosi
    {
        private DateTime? _dataInizioPrognosi;

        public DateTime? DataInizioPrognosi
        {
            get => _dataInizioPrognosi;
            set => _dataInizioPrognosi = value;
        }

        private DateTime? _dataFinePrognosi;

        public DateTime? DataFinePrognosi
        {
            get => _dataFinePrognosi;
            set => _dataFinePrognosi = value;
        }

        public PrognosiNormale()
        {
            _dataInizioPrognosi = null;
            _dataFinePrognosi = null;
        }
    }

    /// <summary>
    /// Carries no data. Storing an instance in Prognosi is itself the information, which sets it
    /// apart from a null Prognosi meaning not yet chosen.
    /// </summary>
    public class AssenzaPrognosi : iPrognosi
    {
        public AssenzaPrognosi()
        {
        }
    }

    /// <summary>
    /// Reserved-prognosis variant: a SINOType? flag plus a start date with no end date, both null
    /// after construction.
    /// </summary>
    public class PrognosiRiservata : iPrognosi
    {
        private SINOType? _prognosiRiservata;

        public SINOType? PrognosiR
        {
            get => _prognosiRiservata;
            set => _prognosiRiservata = value;
        }

        private DateTime? _dataInizioPrognosi;

        public DateTime? DataInizioPrognosi
        {
            get => _dataInizioPrognosi;
            set => _dataInizioPrognosi = value;
        }

        public PrognosiRiservata()
        {
            _prognosiRiservata = null;
            _dataInizioPrognosi = null;
        }
    }


    #endregion

    #region Ricovero

    /// <summary>
    /// Hospitalization variant with no state of its own.
    /// </summary>
    public class Ricoverato : iRicovero
    {
        public string GetValue()
        {
            // Returns the same marker text on every call. This lets a consumer of GetValue tell it
            // apart from a StrutturaRicovero, which returns a facility name.
            return "[RIC]";
        }

        public Ricoverato()
        {
        }
    }

    /// <summary>
    /// Hospitalization variant that carries the name of a facility, fixed when it is constructed.
    /// </summary>
    public class StrutturaRicovero : iRicovero
    {
        private string _struttura;

        /// <summary>
        /// Stores the argument as given, null or empty included, and there is no setter. For
        /// example, new StrutturaRicovero("X").GetValue() returns "X".
        /// </summary>
        public StrutturaRicovero(string struttura)
        {
            _struttura = struttura;
        }

        public string GetValue()
        {
            return _struttura;
        }
    }

    #endregion

    /// <summary>
    /// Worker's residence address: street, CAP, civic number, ASL and a municipality object created
    /// by the constructor.
    /// </summary>
    public class ResidenzaLavoratoreType
    {
        private String _indirizzo = String.Empty;

        public String Indirizzo
        {
            get => _indirizzo;
            set => _indirizzo  = value;
        }

        private String _cap = String.Empty;

        public String CAP
        {
            get => _cap;
            set => _cap  = value;
        }

        private DatiComunaliType _datiComunali;

        public DatiComunaliType DatiComunali
        {
            get => _datiComunali;
            set => _datiComunali = value;
        }

        private String _civico = String.Empty;

        public String Civico
        {
            get => _civico;
            set => _civico  = value;
        }

        private String _asl = String.Empty;

        public String ASL
        {
            get => _asl;
            set => _asl  = value;
        }

        public ResidenzaLavoratoreType()
        {
            _indirizzo = String.Empty;
            _cap = String.Empty;
            _datiComunali = new DatiComunaliType();
            _civico = String.Empty;
            _asl = String.Empty;
        }
    }

    /// <summary>
    /// Domicile address. It has the same fields as the residence plus phone contacts.
    /// </summary>
    public class DomicilioLavoratoreType
    {
        private String _indirizzo = String.Empty;

        public String Indirizzo
        {
            get => _indirizzo;
            set => _indirizzo = value;
        }

        private String _cap = String.Empty;

        public String CAP
        {
            get => _cap;
            set => _cap = value;
        }

        private DatiComunaliType _datiComunali;

        public DatiComunaliType DatiComunali
        {
            get => _datiComunali;
            set => _datiComunali = value;
        }

        private String _civico = String.Empty;

        public String Civico
        {
            get => _civico;
            set => _civico = value;
        }

        private String _asl = String.Empty;

        public String ASL
        {
            get => _asl;
            set => _asl = value;
        }

        private RecapitiTelefoniciType _recapitoTelefonico;

        public RecapitiTelefoniciType RecapitoTelefonico
        {
            get => _recapitoTelefonico;
            set => _recapitoTelefonico = value;
        }



        /// <summary>
        /// Builds the whole chain. The new RecapitiTelefoniciType in turn creates two TelefonoType
        /// objects, so RecapitoTelefonico.Telefono can be read right after construction without a
        /// null check.
        /// </summary>
        public DomicilioLavoratoreType()
        {
            _indirizzo = String.Empty;
            _cap = String.Empty;
            _datiComunali = new DatiComunaliType();
            _civico = String.Empty;
            _asl = String.Empty;
            _recapitoTelefonico = new RecapitiTelefoniciType();
        }
    }


    /// <summary>
    /// Address where the worker receives care. Presso holds free text beside the usual address
    /// fields and starts empty.
    /// </summary>
    public class DomicilioCureLavoratoreType
    {
        private String _indirizzo = String.Empty;

        public String Indirizzo
        {
            get => _indirizzo;
            set => _indirizzo = value;
        }

        private String _cap = String.Empty;

        public String CAP
        {
            get => _cap;
            set => _cap = value;
        }

        private DatiComunaliType _datiComunali;

        public DatiComunaliType DatiComunali
        {
            get => _datiComunali;
            set => _datiComunali = value;
        }

        private String _civico = String.Empty;

        public String Civico
        {
            get => _civico;
            set => _civico = value;
        }

        private String _asl = String.Empty;

        public String ASL
        {
            get => _asl;
            set => _asl = value;
        }

        private String _presso=string.Empty;

        public String Presso
        {
            get => _presso;
            set => _presso = value;
        }
        public DomicilioCureLavoratoreType()
        {
            _indirizzo = String.Empty;
            _cap = String.Empty;
            _datiComunali = new DatiComunaliType();
            _civico = String.Empty;
            _asl = String.Empty;
            _presso = String.Empty;
        }

    }

    /// <summary>
    /// Pairs a landline and a mobile number, both typed TelefonoType.
    /// </summary>
    public class RecapitiTelefoniciType
    {
        private TelefonoType _telefono;

        public TelefonoType Telefono
        {
            get => _telefono;
            set => _telefono= value;
        }

        private TelefonoType _cellulare;

        public TelefonoType Cellulare
        {
            get => _cellulare;
            set => _cellulare= value;
        }

        /// <summary>
        /// Creates a separate TelefonoType for each slot, so the landline and the mobile never
        /// share one object.
        /// </summary>
        public RecapitiTelefoniciType()
        {
            _telefono = new TelefonoType();
            _cellulare = new TelefonoType();
        }
    }
}
