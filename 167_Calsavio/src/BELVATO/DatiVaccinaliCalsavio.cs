/*
 * Holds vaccination data as plain mutable objects in two nested shapes.
 * DatiVaccinaliExportCalsavio carries a Success flag, a Message and a list of
 * DatiVaccinaliCalsavio records, and each record nests its own list of VaccinazioniCalsavio
 * entries. ConvocazioniResponse has the same outcome-plus-list shape, wrapping Convocazioni that
 * each nest a list of Vaccini. Every member is a private field behind a get/set property with no
 * checks, so any value a caller assigns is stored and returned unchanged, including null, empty or
 * badly formatted text. No class declares a constructor, so lists start as null, booleans as false
 * and ints as 0 until someone sets them.
 */
using System.Collections.Generic;

namespace Calsavio.BELVATO
{
    /// <summary>
    /// One administration record, made almost entirely of strings plus two booleans and a nested
    /// list of VaccinazioniCalsavio. Codes and descriptions sit in separate fields and nothing ties
    /// a description to its code, so changing one leaves the other as it was.
    /// </summary>
    public class DatiVaccinaliCalsavio
    {
        /// <summary>
        /// Code, description and AVN code of the same item are three independent fields; no setter
        /// keeps them consistent with one another, so a mapper must fill all three together.
        /// </summary>
        private string _CodiceAssociazione;
        private string _DescrizioneAssociazione;
        private string _CodiceAVNAssociazione;
        /// <summary>
        /// Dose number is a string here, while VaccinazioniCalsavio.NumeroDoseVaccinazione is an
        /// int; converting between the two needs a parse that can fail on empty or non-numeric
        /// text.
        /// </summary>
        private string _NumeroDoseAssociazione;
        /// <summary>
        /// Dates are held as text, so no format is enforced here. Comparing or sorting them needs a
        /// parse, and plain string order only matches date order when every value uses the same
        /// fixed-width, year-first layout.
        /// </summary>
        private string _DataEffettuazione;
        private string _CodiceUsl;
        private string _CodiceCentroVaccinale;
        private string _DescrizioneCentroVaccinale;
        private string _MnemonicoUnitaErogatrice;
        private string _DescrizioneUnitaErogatrice;
        /// <summary>
        /// Also text rather than a date type. Whether it carries a time part, and in which layout,
        /// depends entirely on whoever fills it.
        /// </summary>
        private string _DataOraRegistrazione;
        /// <summary>
        /// Lot and commercial-name fields are free text with no length or character rules, so an
        /// empty string and null are both accepted and stay distinct.
        /// </summary>
        private string _CodiceLotto;
        private string _CodiceNomeCommerciale;
        private string _DescrizioneNomeCommerciale;
        private string _CodiceAic;
        private string _CodiceSitoInoculazione;
        private string _DescrizioneSitoInoculazione;
        private string _CodiceAVNSitoInoculazione;
        private string _CodiceViaSomministrazione;
        private string _DescrizioneViaSomministrazione;
        private string _CodiceAVNViaSomministrazione;
        /// <summary>
        /// The place is described three ways: a code, a description and an ISTAT code, each set
        /// separately with no cross-check.
        /// </summary>
        private string _CodiceComuneEffettuazione;
        private string _DescrizioneComuneEffettuazione;
        private string _CodiceISTATComuneEffettuazione;
        /// <summary>
        /// Stored exactly as set, with no length or check-character validation.
        /// </summary>
        private string _CodiceFiscaleVaccinatore;
        private string _NominativoVaccinatore;
        private string _CodiceStruttura;
        private string _LuogoSomministrazione;
        /// <summary>
        /// These three yes/no-looking values are strings rather than booleans, so any text may
        /// appear. Callers must decide which values count as true and how to treat null or empty.
        /// </summary>
        private string _ADomicilio;
        private string _Gravidanza;
        private string _InfezionePregressaCovid;
        private string _DataPrimoTamponePositivoCovid;
        /// <summary>
        /// Scaduta and Presunta are real booleans. An instance that never had them assigned reads
        /// false, which cannot be told apart from an explicit false.
        /// </summary>
        private bool _Scaduta;
        private bool _Presunta;
        /// <summary>
        /// Kept apart from CodiceAssociazione; the two are unrelated fields and nothing checks that
        /// they refer to the same item.
        /// </summary>
        private string _IdAssociazione;
        /// <summary>
        /// Starts as null. A caller must assign a list before calling Add or iterating with
        /// foreach, otherwise a NullReferenceException is thrown.
        /// </summary>
        private List<VaccinazioniCalsavio> _Vaccinazioni;

        public string CodiceAssociazione
        {
            get { return _CodiceAssociazione; }
            set { _CodiceAssociazione = value; }
        }

        public string DescrizioneAssociazione
        {
            get { return _DescrizioneAssociazione; }
            set { _DescrizioneAssociazione = value; }
        }

        public string CodiceAVNAssociazione
        {
            get { return _CodiceAVNAssociazione; }
            set { _CodiceAVNAssociazione = value; }
        }

        public string NumeroDoseAssociazione
        {
            get { return _NumeroDoseAssociazione; }
            set { _NumeroDoseAssociazione = value; }
        }

        public string DataEffettuazione
        {
            get { return _DataEffettuazione; }
            set { _DataEffettuazione = value; }
        }

        public string CodiceUsl
        {
            get { return _CodiceUsl; }
            set { _CodiceUsl = value; }
        }

        public string CodiceCentroVaccinale
        {
            get { return _CodiceCentroVaccinale; }
            set { _CodiceCentroVaccinale = value; }
        }

        public string DescrizioneCentroVaccinale
        {
            get { return _DescrizioneCentroVaccinale; }
            set { _DescrizioneCentroVaccinale = value; }
        }

        public string MnemonicoUnitaErogatrice
        {
            get { return _MnemonicoUnitaErogatrice; }
            set { _MnemonicoUnitaErogatrice = value; }
        }

        public string DescrizioneUnitaErogatrice
        {
            get { return _DescrizioneUnitaErogatrice; }
            set { _DescrizioneUnitaErogatrice = value; }
        }

        public string DataOraRegistrazione
        {
            get { return _DataOraRegistrazione; }
            set { _DataOraRegistrazione = value; }
        }

        public string CodiceLotto
        {
            get { return _CodiceLotto; }
            set { _CodiceLotto = value; }
        }

        public string CodiceNomeCommerciale
        {
            get { return _CodiceNomeCommerciale; }
            set { _CodiceNomeCommerciale = value; }
        }

        public string DescrizioneNomeCommerciale
        {
            get { return _DescrizioneNomeCommerciale; }
            set { _DescrizioneNomeCommerciale = value; }
        }

        public string CodiceAic
        {
            get { return _CodiceAic; }
            set { _CodiceAic = value; }
        }

        public string CodiceSitoInoculazione
        {
            get { return _CodiceSitoInoculazione; }
            set { _CodiceSitoInoculazione = value; }
        }

        public string DescrizioneSitoInoculazione
        {
            get { return _DescrizioneSitoInoculazione; }
            set { _DescrizioneSitoInoculazione = value; }
        }

        public string CodiceAVNSitoInoculazione
        {
            get { return _CodiceAVNSitoInoculazione; }
            set { _CodiceAVNSitoInoculazione = value; }
        }

        public string CodiceViaSomministrazione
        {
            get { return _CodiceViaSomministrazione; }
            set { _CodiceViaSomministrazione = value; }
        }

        public string DescrizioneViaSomministrazione
        {
            get { return _DescrizioneViaSomministrazione; }
            set { _DescrizioneViaSomministrazione = value; }
        }

        public string CodiceAVNViaSomministrazione
        {
            get { return _CodiceAVNViaSomministrazione; }
            set { _CodiceAVNViaSomministrazione = value; }
        }

        public string CodiceComuneEffettuazione
        {
            get { return _CodiceComuneEffettuazione; }
            set { _CodiceComuneEffettuazione = value; }
        }

        public string DescrizioneComuneEffettuazione
        {
            get { return _DescrizioneComuneEffettuazione; }
            set { _DescrizioneComuneEffettuazione = value; }
        }

        public string CodiceISTATComuneEffettuazione
        {
            get { return _CodiceISTATComuneEffettuazione; }
            set { _CodiceISTATComuneEffettuazione = value; }
        }

        public string CodiceFiscaleVaccinatore
        {
            get { return _CodiceFiscaleVaccinatore; }
            set { _CodiceFiscaleVaccinatore = value; }
        }

        public string NominativoVaccinatore
        {
            get { return _NominativoVaccinatore; }
            set { _NominativoVaccinatore = value; }
        }

        public string CodiceStruttura
        {
            get { return _CodiceStruttura; }
            set { _CodiceStruttura = value; }
        }

        public string LuogoSomministrazione
        {
            get { return _LuogoSomministrazione; }
            set { _LuogoSomministrazione = value; }
        }

        public string ADomicilio
        {
            get { return _ADomicilio; }
            set { _ADomicilio = value; }
        }

        public string Gravidanza
        {
            get { return _Gravidanza; }
            set { _Gravidanza = value; }
        }

        public string InfezionePregressaCovid
        {
            get { return _InfezionePregressaCovid; }
            set { _InfezionePregressaCovid = value; }
        }

        public string DataPrimoTamponePositivoCovid
        {
            get { return _DataPrimoTamponePositivoCovid; }
            set { _DataPrimoTamponePositivoCovid = value; }
        }

        public bool Scaduta
        {
            get { return _Scaduta; }
            set { _Scaduta = value; }
        }

        public bool Presunta
        {
            get { return _Presunta; }
            set { _Presunta = value; }
        }

        public string IdAssociazione
        {
            get { return _IdAssociazione; }
            set { _IdAssociazione = value; }
        }

        /// <summary>
        /// The getter hands out the stored list itself, not a copy, so items added or removed
        /// through it change this record's contents directly.
        /// </summary>
        public List<VaccinazioniCalsavio> Vaccinazioni
        {
            get { return _Vaccinazioni; }
            set { _Vaccinazioni = value; }
        }
    }

    /// <summary>
    /// Outcome envelope for a set of records. Nothing links Success to the list, so Success may be
    /// true with a null list or false with a filled one; callers should check both.
    /// </summary>
    public class DatiVaccinaliExportCalsavio
    {
        /// <summary>
        /// Defaults to false, so a freshly created instance reports failure until Success is set.
        /// </summary>
        private bool _Success;
        private string _Message;
        private List<DatiVaccinaliCalsavio> _DatiVaccinali;

        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public List<DatiVaccinaliCalsavio> DatiVaccinali
        {
            get { return _DatiVaccinali; }
            set { _DatiVaccinali = value; }
        }
    }

    /// <summary>
    /// One vaccination inside a DatiVaccinaliCalsavio record. The dose number is an int, so a value
    /// never assigned reads as 0 and looks the same as an explicit 0.
    /// </summary>
    public class VaccinazioniCalsavio
    {
        private string _CodiceVaccinazione;
        private string _DescrizioneVaccinazione;
        private string _CodiceAVNVaccinazione;
        private int _NumeroDoseVaccinazione;
        /// <summary>
        /// The six condition fields are typed object, so a string, a number or null can all be
        /// stored. Reading them as text needs a type check or ToString, and calling ToString on a
        /// null value throws.
        /// </summary>
        private object _CodiceCondizioneSanitaria;
        private object _DescrizioneCondizioneSanitaria;
        private object _CodiceAVNCondizioneSanitaria;
        private object _CodiceCondizioneRischio;
        private object _DescrizioneCondizioneRischio;
        private object _CodiceAVNCondizioneRischio;

        public string CodiceVaccinazione
        {
            get { return _CodiceVaccinazione; }
            set { _CodiceVaccinazione = value; }
        }

        public string DescrizioneVaccinazione
        {
            get { return _DescrizioneVaccinazione; }
            set { _DescrizioneVaccinazione = value; }
        }

        public string CodiceAVNVaccinazione
        {
            get { return _CodiceAVNVaccinazione; }
            set { _CodiceAVNVaccinazione = value; }
        }

        public int NumeroDoseVaccinazione
        {
            get { return _NumeroDoseVaccinazione; }
            set { _NumeroDoseVaccinazione = value; }
        }

        public object CodiceCondizioneSanitaria
        {
            get { return _CodiceCondizioneSanitaria; }
            set { _CodiceCondizioneSanitaria = value; }
        }

        public object DescrizioneCondizioneSanitaria
        {
            get { return _DescrizioneCondizioneSanitaria; }
            set { _DescrizioneCondizioneSanitaria = value; }
        }

        public object CodiceAVNCondizioneSanitaria
        {
            get { return _CodiceAVNCondizioneSanitaria; }
            set { _CodiceAVNCondizioneSanitaria = value; }
        }

        public object CodiceCondizioneRischio
        {
            get { return _CodiceCondizioneRischio; }
            set { _CodiceCondizioneRischio = value; }
        }

        public object DescrizioneCondizioneRischio
        {
            get { return _DescrizioneCondizioneRischio; }
            set { _DescrizioneCondizioneRischio = value; }
        }

        public object CodiceAVNCondizioneRischio
        {
            get { return _CodiceAVNCondizioneRischio; }
            set { _CodiceAVNCondizioneRischio = value; }
        }
    }

    /// <summary>
    /// One appointment call with its planned vaccines. CodicePaziente is an int defaulting to 0,
    /// while the dates and the appointment id are kept as text.
    /// </summary>
    public class Convocazioni
    {
        private int _CodicePaziente;
        private string _DataConvocazione;
        private string _DataAppuntamento;
        private string _IdAppuntamento;
        private string _CodiceConsultorio;
        private string _DescrizioneConsultorio;
        /// <summary>
        /// Nullable, unlike CodicePaziente, so an absent value reads as null rather than 0. Reading
        /// .Value while it is null throws InvalidOperationException, so check HasValue first.
        /// </summary>
        private int? _CodiceAmbulatorio;
        private string _DescrizioneAmbulatorio;
        /// <summary>
        /// Null until assigned, as with the list in DatiVaccinaliCalsavio, so Add or foreach on a
        /// fresh instance throws.
        /// </summary>
        private List<Vaccini> _Vaccini;

        public int CodicePaziente
        {
            get { return _CodicePaziente; }
            set { _CodicePaziente = value; }
        }

        public string DataConvocazione
        {
            get { return _DataConvocazione; }
            set { _DataConvocazione = value; }
        }

        public string DataAppuntamento
        {
            get { return _DataAppuntamento; }
            set { _DataAppuntamento = value; }
        }

        public string IdAppuntamento
        {
            get { return _IdAppuntamento; }
            set { _IdAppuntamento = value; }
        }

        public string CodiceConsultorio
        {
            get { return _CodiceConsultorio; }
            set { _CodiceConsultorio = value; }
        }

        public string DescrizioneConsultorio
        {
            get { return _DescrizioneConsultorio; }
            set { _DescrizioneConsultorio = value; }
        }

        public int? CodiceAmbulatorio
        {
            get { return _CodiceAmbulatorio; }
            set { _CodiceAmbulatorio = value; }
        }

        public string DescrizioneAmbulatorio
        {
            get { return _DescrizioneAmbulatorio; }
            set { _DescrizioneAmbulatorio = value; }
        }

        public List<Vaccini> Vaccini
        {
            get { return _Vaccini; }
            set { _Vaccini = value; }
        }
    }

    /// <summary>
    /// Same outcome envelope as DatiVaccinaliExportCalsavio, here around a list of Convocazioni.
    /// Success starts false and the list starts null.
    /// </summary>
    public class ConvocazioniResponse
    {
        private List<Convocazioni> _Convocazioni;
        private bool _Success;
        private string _Message;

        public List<Convocazioni> Convocazioni
        {
            get { return _Convocazioni; }
            set { _Convocazioni = value; }
        }

        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
    }

    /// <summary>
    /// One vaccine planned in an appointment. Dose, session and cycle are strings, unlike the int
    /// dose number in VaccinazioniCalsavio, so numeric use needs parsing.
    /// </summary>
    public class Vaccini
    {
        /// <summary>
        /// Same code-and-description pairing as VaccinazioniCalsavio, but without an AVN code or
        /// any condition fields.
        /// </summary>
        private string _CodiceVaccinazione;
        private string _DescrizioneVaccinazione;
        private string _NumeroDoseVaccinazione;
        /// <summary>
        /// A null or empty value passes straight through, because nothing here requires a session
        /// or cycle to be set.
        /// </summary>
        private string _NumeroSeduta;
        private string _CodiceCiclo;

        public string CodiceVaccinazione
        {
            get { return _CodiceVaccinazione; }
            set { _CodiceVaccinazione = value; }
        }

        public string DescrizioneVaccinazione
        {
            get { return _DescrizioneVaccinazione; }
            set { _DescrizioneVaccinazione = value; }
        }

        public string NumeroDoseVaccinazione
        {
            get { return _NumeroDoseVaccinazione; }
            set { _NumeroDoseVaccinazione = value; }
        }

        public string NumeroSeduta
        {
            get { return _NumeroSeduta; }
            set { _NumeroSeduta = value; }
        }

        public string CodiceCiclo
        {
            get { return _CodiceCiclo; }
            set { _CodiceCiclo = value; }
        }
    }
}
