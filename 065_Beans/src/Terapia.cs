/*
 * Holds one prescribed therapy as a mutable record. Most fields are strings that default to empty,
 * with nullable dates and counts, and patient and doctor identifiers held as IIdMw. The obsolete
 * properties pass reads and writes through to the nested ATC and Principio_Attivo objects,
 * creating them only when written. A small key-based interface reads and writes a fixed set of
 * eight fields by snake_case names. Load feeds pairs of parallel arrays to SetValuey, ValueFromKey
 * returns the same fields as text, and unknown keys are ignored in both directions.
 */
using System;
using System.Xml.Serialization;
using Beans.Interface;

namespace Beans
{
    public class Terapia : FarmacoBase
    {
        /// <summary>
        /// Reading returns empty while ATC is null and never allocates. Writing creates an ATCcode
        /// first, so even assigning an empty string leaves ATC non-null.
        /// </summary>
        [Obsolete("Usare ATC.CodiceAtc")]
        public string CodiceAtc { get { return ATC == null ? string.Empty : ATC.CodiceAtc; } set { if (ATC == null) { ATC = new ATCcode(); } ATC.CodiceAtc = value; } }

        /// <summary>
        /// CodicePa and DesPa share one PrincipioAttivo. Whichever setter runs first creates it and
        /// the other reuses it, so the order in which they are set gives the same result.
        /// </summary>
        [Obsolete("Usare Principio_Attivo.CodicePrincipioAttivo")]
        public string CodicePa { get { return Principio_Attivo == null ? string.Empty : Principio_Attivo.CodicePrincipioAttivo; } set { if (Principio_Attivo == null) { Principio_Attivo = new PrincipioAttivo(); } Principio_Attivo.CodicePrincipioAttivo = value; } }

        [Obsolete("Usare Principio_Attivo.Descrizione")]
        public string DesPa { get { return Principio_Attivo == null ? string.Empty : Principio_Attivo.Descrizione; } set { if (Principio_Attivo == null) { Principio_Attivo = new PrincipioAttivo(); } Principio_Attivo.Descrizione = value; } }

        string _id = string.Empty;
        public string Id { get { return _id; } set { _id = value; } }

        string _riga_id = string.Empty;
        public string RigaId { get { return _riga_id; } set { _riga_id = value; } }

        string _cod_ese = string.Empty;
        public string CodiceEsenzione { get { return _cod_ese; } set { _cod_ese = value; } }

        /// <summary>
        /// Null means no prescription date was given. ValueFromKey reports that case as "[N/A]".
        /// </summary>
        DateTime? data_prescrizione = null;
        public DateTime? DataPrecrizione { get { return data_prescrizione; } set { data_prescrizione = value; } }

        string _sigla_ese = string.Empty;
        public string SiglaEsenzione { get { return _sigla_ese; } set { _sigla_ese = value; } }

        string _codice_forma = string.Empty;
        public string CodiceForma { get { return _codice_forma; } set { _codice_forma = value; } }

        string _codice_mw_continuativo = string.Empty;
        public string CodiceMwContinuativo { get { return _codice_mw_continuativo; } set { _codice_mw_continuativo = value; } }

        string _codice_tipo_ricetta = string.Empty;
        public string CodiceTipoRicetta { get { return _codice_tipo_ricetta; } set { _codice_tipo_ricetta = value; } }

        string _codice_prescrivibilita = string.Empty;
        public string CodicePrescrivibilita { get { return _codice_prescrivibilita; } set { _codice_prescrivibilita = value; } }

        string _codice_particolarita = string.Empty;
        public string CodiceParticolarita { get { return _codice_particolarita; } set { _codice_particolarita = value; } }

        bool _registro_asl = false;
        public bool RegistroAsl { get { return _registro_asl; } set { _registro_asl = value; } }

        string _te_tipo_iniziale = string.Empty;
        public string TipoIniziale { get { return _te_tipo_iniziale; } set { _te_tipo_iniziale = value; } }

        string _te_tipo_finale = string.Empty;
        public string TipoFinale { get { return _te_tipo_finale; } set { _te_tipo_finale = value; } }

        string _id_problema_mw = string.Empty;
        public string IdProblema { get { return _id_problema_mw; } set { _id_problema_mw = value; } }

        string _codice_icd9 = string.Empty;
        public string CodiceIcd9 { get { return _codice_icd9; } set { _codice_icd9 = value; } }

        string _codice_icd9_sub = string.Empty;
        public string CodiceIcd9sub { get { return _codice_icd9_sub; } set { _codice_icd9_sub = value; } }

        string _nota_ssn = string.Empty;
        public string NotaSSN { get { return _nota_ssn; } set { _nota_ssn = value; } }

        int _quantita = 0;
        public int Quantita { get { return _quantita; } set { _quantita = value; } }

        string _prezzo_rif_generico = string.Empty;
        public string PrezzoRifGenerico { get { return _prezzo_rif_generico; } set { _prezzo_rif_generico = value; } }

        string _tipo_prodotto = string.Empty;
        public string TipoProdotto { get { return _tipo_prodotto; } set { _tipo_prodotto = value; } }

        string _codice_tabella_ssn = string.Empty;
        public string CodiceTabellaSsn { get { return _codice_tabella_ssn; } set { _codice_tabella_ssn = value; } }

        string _raggruppa = string.Empty;
        public string Raggruppa { get { return _raggruppa; } set { _raggruppa = value; } }

        string _tipo_ricetta = string.Empty;
        public string TipoRicetta { get { return _tipo_ricetta; } set { _tipo_ricetta = value; } }

        DateTime? data_aggiornamento = null;
        public DateTime? DataAggiornamento { get { return data_aggiornamento; } set { data_aggiornamento = value; } }

        string _dpc = string.Empty;
        public string DPC { get { return _dpc; } set { _dpc = value; } }

        string _confezione = string.Empty;
        public string Confezione { get { return _confezione; } set { _confezione = value; } }

        DateTime? data_fine = null;
        public DateTime? DataFine { get { return data_fine; } set { data_fine = value; } }

        string _posologia = string.Empty;
        public string Posologia { get { return _posologia; } set { _posologia = value; } }

        string _codice_mw_indotto = string.Empty;
        public string CodiceMwIndotto { get { return _codice_mw_indotto; } set { _codice_mw_indotto = value; } }

        /// <summary>
        /// Nullable, so an unknown print state stays distinct from false.
        /// </summary>
        bool? _stampato = null;
        public bool? Stampato { get { return _stampato; } set { _stampato = value; } }

        string _fascia = string.Empty;
        public string Fascia { get { return _fascia; } set { _fascia = value; } }

        string _fasciaOriginale = string.Empty;
        public string FasciaOriginale { get { return _fasciaOriginale; } set { _fasciaOriginale = value; } }

        string _id_problema_originale = string.Empty;
        public string IdProblemaOriginale { get { return _id_problema_originale; } set { _id_problema_originale = value; } }

        /// <summary>
        /// A string view over _id_paziente_mw. Setting it replaces whatever IIdMw was stored, and
        /// reading it returns that object's IdStr, including for objects assigned through
        /// IdPazienteMw.
        /// </summary>
        [Obsolete("Usare IdPazienteMW")]
        public string IdPaziente
        {
            get
            {
                return _id_paziente_mw == null ? string.Empty : _id_paziente_mw.IdStr;
            }
            set
            {
                // Null and empty input both clear the identifier, so the getter then returns an
                // empty string rather than the IdStr of an empty id.
                if (string.IsNullOrEmpty(value))
                {
                    _id_paziente_mw = null;
                }
                else
                {
                    _id_paziente_mw = new IdMwPatient(value);
                }
            }
        }

        /// <summary>
        /// Backing field for both IdPaziente and IdPazienteMw. A change through either property is
        /// visible through the other.
        /// </summary>
        IIdMw _id_paziente_mw = null;
        public IIdMw IdPazienteMw { get { return _id_paziente_mw; } set { _id_paziente_mw = value; } }

        IIdMw _idMedico = null;
        public IIdMw IdMedico { get { return _idMedico; } set { _idMedico = value; } }

        string _codiceEsterno = string.Empty;
        public string CodiceEsterno{get{return _codiceEsterno; } set{_codiceEsterno = value; } }

        /// <summary>
        /// Each instance starts with its own EsenzioneBase, so reads do not need a null check until
        /// a caller assigns null through the setter.
        /// </summary>
        EsenzioneBase _eseBase = new EsenzioneBase();
        public EsenzioneBase EsenzioneTerapia { get { return _eseBase; } set { _eseBase = value; } }

        int? _durata = null;
        public int? Durata { get { return _durata; } set { _durata = value; } }

        int? _somministrazioneGiornaliera = null;
        public int? SomministrazioneGiornaliera { get { return _somministrazioneGiornaliera; } set { _somministrazioneGiornaliera = value; } }

        string _unitaPerSomministrazione = string.Empty;
        public string UnitaPerSomministrazione { get { return _unitaPerSomministrazione; } set { _unitaPerSomministrazione = value; } }

        TipoDurataTerapia? _tipo_Durata_Mw = null;
        public TipoDurataTerapia? Tipo_Durata_Mw { get { return _tipo_Durata_Mw; } set { _tipo_Durata_Mw = value; } }

        bool _non_sostituibile = false;
        public bool NonSostituibile { get { return _non_sostituibile; } set { _non_sostituibile = value; } }

        bool _continuazione = false;
        public bool Continuazione { get { return _continuazione; } set { _continuazione = value; } }

        /// <summary>
        /// These auto-properties default to null, unlike the other string fields, which start as
        /// empty strings.
        /// </summary>
        public string pai_protocollo{get;set;}
        public string pai_procedura{get;set;}

        /// <summary>
        /// Matches the key exactly and case-sensitively. Any key outside the eight cases returns an
        /// empty string, which cannot be told apart from a field that is set but empty.
        /// CodiceMinsan and Nome come from the inherited properties, and the other fields are read
        /// from their backing fields.
        /// </summary>
        public string ValueFromKey(string key_name)
        {
            string t = string.Empty;
            switch (key_name)
            {
                case "codice_minsan":
                    t = this.CodiceMinsan;
                    break;
                case "nome_prescrizione":
                    t = this.Nome;
                    break;
                case "farmaco_fascia":
                    t = this._fascia;
                    break;
                case "posologia":
                    t = this._posologia;
                    break;
                case "codice_mw_farmaco_continuativo":
                    t = this._codice_mw_continuativo;
                    break;
                case "quantita":
                    // Uses default int formatting. For example, a quantity of 3 gives "3", which
                    // SetValuey parses back to 3.
                    t = this._quantita.ToString();
                    break;
                case "nota_cuf_assegnata":
                    t = this._nota_ssn;
                    break;
                case "data_prescrizione":
                    // Keeps only the date part, as year-month-day. If this "[N/A]" text is fed
                    // back to SetValuey, the parse fails and the date is cleared to null, so the
                    // round trip stays consistent.
                    t = this.data_prescrizione.HasValue ? this.data_prescrizione.Value.ToString("yyyy-MM-dd") : "[N/A]";
                    break;

                default:
                    break;
            }
            return t;
        }

        /// <summary>
        /// Pairs keys[i] with values[i] by index. A values array shorter than keys throws
        /// IndexOutOfRangeException partway through, after the earlier pairs are already applied,
        /// and extra values are ignored. Pairs are applied in order, so a repeated key keeps its
        /// last value.
        /// </summary>
        public void Load(string[] keys, string[] values)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                this.SetValuey(keys[i], values[i]);
            }
        }

        /// <summary>
        /// Mirror of ValueFromKey over the same eight keys. An unknown key changes nothing.
        /// </summary>
        public void SetValuey(string key_name, string value)
        {
            switch (key_name)
            {
                case "codice_minsan":
                    this.CodiceMinsan = value;
                    break;
                case "nome_prescrizione":
                    this.Nome = value;
                    break;
                case "farmaco_fascia":
                    this._fascia = value;
                    break;
                case "posologia":
                    this._posologia = value;
                    break;
                case "codice_mw_farmaco_continuativo":
                    this._codice_mw_continuativo = value;
                    break;
                case "quantita":
                    int i = 0;
                    // When parsing fails, i is set to 0. Text such as "abc", an empty string, or a
                    // number too large for int all give 0, the same as an explicit "0", while "12"
                    // gives 12.
                    int.TryParse(value, out i);
                    this._quantita = i;
                    break;
                case "nota_cuf_assegnata":
                    this._nota_ssn = value;
                    break;
                case "data_prescrizione":
                    DateTime d;
                    // An unparseable value, including "[N/A]", overwrites any earlier date with
                    // null rather than keeping it. Parsing follows the current culture, and the
                    // year-month-day text from ValueFromKey parses back to the same date.
                    this.data_prescrizione = DateTime.TryParse(value, out d) ? d : default(DateTime?);
                    break;

                default:
                    break;
            }
        }
    }
}
