/*
 * Vaccino holds one vaccination record, mostly as plain get/set properties over private fields.
 * The one packed value is lotto: characters 0–13 hold a space-padded batch number and characters
 * 14–19 hold an optional yyMMdd expiry. LottoNumero and LottoScadenza each rewrite one part of
 * lotto and keep the other. Load and SetValuey fill a few fields from parallel key/value string
 * arrays, and ValueFromKey reads the same keys back with dates as yyyy-MM-dd. CATEGORIA_RISCHIO
 * and ReazioneAvversaVaccino are the item types of the CategorieDiRischio and ReazioniAvverse
 * lists, which start empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Beans.Interface;

namespace Beans
{
    public class Vaccino
    {
		 
        /// <summary>
        /// Fields set to String.Empty read as empty until assigned. id, the two risk category
        /// fields, nome_farmaco, sitoInoculo, viaDiSomministrazione and _codiceProblema have no
        /// initialiser, so they read as null until set.
        /// </summary>
        private string id;
        /// <summary>
        /// Backs the Nome property and the "nome_vaccino" key of SetValuey and ValueFromKey.
        /// </summary>
        private string tipo = String.Empty;
        private string note = String.Empty;
        private DateTime? data_esecuzione;
        private DateTime? data_scad;
        private string codice_vaccino = string.Empty;
        private string codice_codifa = string.Empty;
        private string descrizione = String.Empty;
        private string dose = String.Empty;
        /// <summary>
        /// Shared by NumeroRichiamo and the obsolete Richiesta, so writing through either property
        /// changes both.
        /// </summary>
        private string numeroRichiamo = string.Empty;
        /// <summary>
        /// Holds the whole packed string. LottoNumero, LottoScadenza, SetValuey("lotto") and Lotto
        /// all write here, and only the first two keep the 14+6 layout.
        /// </summary>
        private string lotto = String.Empty;
        private string flag_reazioni_avverse = string.Empty;
        private string _codiceEsterno = String.Empty;
        private string codice_cat_rischio;
        private string descrizione_cat_rischio;
        private string nome_farmaco;
        private string sitoInoculo;
        private string viaDiSomministrazione;
        private bool? campagnaVaccinale;
        private bool? percorsoVaccinale;
        private string _codiceProblema;

        private IIdMw _idMedico;

        /// <summary>
        /// The only storage behind both IdPazienteMw and the obsolete string IdPaziente.
        /// </summary>
        private IIdMw _idPazienteMw;

        private IIdMw _idMedicoResponsabile;
        private DateTime? dataRegistrazione;
        private DateTime? dataAggiornamento;
        private bool? fornitoDaAsl;
        private LuogoEsecuzioneVaccino? luogoEsecuzione;

        /// <summary>
        /// Identificativo nell'applicativo chiamante
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Codice gestito da sistemi esterni
        /// </summary>
        public string IdEsterno { get; set; }

        /// <summary>
        /// Nome del vaccino
        /// </summary>
        public string Nome
        {
            get { return tipo; }
            set { tipo = value; }
        }

        /// <summary>
        /// Eventuali note
        /// </summary>
        public string Note
        {
            get { return note; }
            set { note = value; }
        }

        /// <summary>
        /// Data di scadenza del vaccino
        /// </summary>
        public DateTime? DataScadenza
        {
            get { return data_scad; }
            set { data_scad = value; }
        }

        /// <summary>
        /// Data di esecuzione della vaccinazione
        /// </summary>
        public DateTime? DataEsecuzione
        {
            get { return data_esecuzione; }
            set { data_esecuzione = value; }
        }

        /// <summary>
        /// Codice basata sulle liste definte dagli applicativi
        /// </summary>
        public string CodiceVaccino
        {
            get { return codice_vaccino; }
            set { codice_vaccino = value; }
        }

        /// <summary>
        /// Codice ministeriale in uso su MilleWin e Gamma
        /// </summary>
        public string CodiceCodifa
        {
            get { return codice_codifa; }
            set { codice_codifa = value; }
        }

        /// <summary>
        /// Descrizione del vaccino somministrato
        /// </summary>
        public string Descrizione
        {
            get { return descrizione; }
            set { descrizione = value; }
        }

        /// <summary>
        /// Dose somministrata
        /// </summary>
        public string Dose
        {
            get { return dose; }
            set { dose = value; }
        }

        public string NumeroRichiamo
        {
            get { return numeroRichiamo; }
            set { numeroRichiamo = value; }
        }

        [Obsolete("Utilizzare NumeroRichiamo")]
        public string Richiesta
        {
            get { return numeroRichiamo; }
            set { numeroRichiamo = value; }
        }

        /// <summary>
        /// Codice del lotto del farmaco somministrato
        /// </summary>
        public string Lotto
        {
            get { return lotto; }
            set { lotto = value; }
        }

        /// <summary>
        /// Returns the batch-number part of lotto. Padding spaces are not trimmed, so after
        /// LottoNumero = "NEW" the getter returns "NEW" followed by 11 spaces.
        /// </summary>
        public string LottoNumero
        {
            get
            {
                // A null lotto gives String.Empty. A lotto shorter than 14 characters is returned
                // whole, because there is no expiry to strip.
                if (String.IsNullOrEmpty(lotto) || lotto.Length <14)
                {
                    return lotto ?? string.Empty;
                }
                return lotto.Substring(0, 14);
            }
            set { 
                // Keeps whatever currently sits in the expiry slot, so a new batch number does not
                // erase the expiry. Below 20 characters there is no expiry, so nothing is kept.
                var old_scad= (lotto !=null && lotto.Length >=20) 
                    ? lotto.Substring(14, 6)
                    : string.Empty;


                // Example: with lotto "AB1234567890XY250131", setting "NEW" gives "NEW" plus 11
                // spaces plus "250131". A value longer than 14 is cut to 14, so the expiry slot
                // does not shift.
                this.lotto = value.PadRight(14,' ').Substring(0, 14)+old_scad;
            }
        }

        /// <summary>
        /// Reads the expiry part of lotto as a date, or null when lotto is shorter than 20
        /// characters or characters 14–19 are not a valid yyMMdd date.
        /// </summary>
        public DateTime? LottoScadenza
        {
            get
            {
                if (!String.IsNullOrEmpty(lotto) && lotto.Length >= 20)
                {
                   string datastr= lotto.Substring(14, 6);
                   DateTime datascad;
                   // The exact format and the invariant culture make the result independent of the
                   // machine's locale. For lotto "AB1234567890XY250131" the slot is "250131",
                   // which parses to 31 January 2025.
                   var parsed_data = DateTime.TryParseExact(datastr, "yyMMdd", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out datascad);

                   // A slot such as "251340" fails to parse (month 13) and falls through to null,
                   // with no exception.
                   if (parsed_data)
                   {
                       return datascad;
                   }
                }

                return null;
            }
            set
            {
                // Keeps the first 14 characters of the current lotto, space-padded, and appends
                // the new date. For lotto "XY" and 5 March 2026 the result is "XY" plus 12 spaces
                // plus "260305". Setting null appends nothing, so lotto becomes exactly 14
                // characters and the getter then returns null. Any characters after position 19
                // are dropped.
                var oldname = (lotto ?? string.Empty).PadRight(14, ' ').Substring(0, 14) + value?.ToString("yyMMdd");
                this.lotto = oldname;
            }
        }

        public string FlagReazioniAvverse
        {
            get { return flag_reazioni_avverse; }
            set { flag_reazioni_avverse = value; }
        }

        public string CodiceCatRischio
        {
            get { return codice_cat_rischio; }
            set { codice_cat_rischio = value; }
        }
        public string DescrizioneCatRischio
        {
            get { return descrizione_cat_rischio; }
            set { descrizione_cat_rischio = value; }
        }

        public string NomeFarmaco
        {
            get { return nome_farmaco; }
            set { nome_farmaco = value; }
        }


        /// <summary>
        /// Codice del vaccino attribuito dall'esterno
        /// </summary>
        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set { this._codiceEsterno = value; }
        }

        public string CodiceProblema
        {
            get { return _codiceProblema; }
            set { _codiceProblema = value; }
        }

        public IIdMw IdMedico
        {
            get
            {
                return _idMedico;
            }
            set { this._idMedico = value; }
        }

        /// <summary>
        /// Wraps the string in an IdMwPatient stored in _idPazienteMw. A null or empty string
        /// clears the field. Reading returns the stored identifier's IdStr, or String.Empty when
        /// none is set, so it reflects values assigned through IdPazienteMw too.
        /// </summary>
        [Obsolete("Usare IdPazienteMW")]
        public string IdPaziente
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this._idPazienteMw = null;
                }
                else
                {
                    this._idPazienteMw = new IdMwPatient(value);
                }

            }
            get
            {
                if (this._idPazienteMw == null)
                {
                    return String.Empty;
                }

                return _idPazienteMw.IdStr;
            }
        }
        public IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set { _idPazienteMw = value; }
        }

        public DateTime? DataAggiornamento
        {
            get { return dataAggiornamento; }
            set
            {
                dataAggiornamento = value;
            }
        }

        public DateTime? DataRegistrazione
        {
            get { return dataRegistrazione; }
            set
            {
                dataRegistrazione = value;
            }
        }

        public bool? FornitoDaAsl
        {
            get { return fornitoDaAsl; }
            set { fornitoDaAsl = value; }
        }

        public LuogoEsecuzioneVaccino? Luogo
        {
            get { return luogoEsecuzione; }
            set { luogoEsecuzione = value; }
        }

        public IIdMw IdMedicoResponsabile
        {
            get { return _idMedicoResponsabile; }
            set { _idMedicoResponsabile = value; }
        }

        [DisplayName("Sito di inoculo del vaccino, codifica HL7 Table 0162")]
        public string SitoInoculo
        {
            get { return sitoInoculo; }
            set { sitoInoculo = value; }
        }

        [Description("Via di somministrazione del vaccino, codifica HL7 Table 0163")]
        public string ViaDiSomministrazione
        {
            get { return viaDiSomministrazione; }
            set { viaDiSomministrazione = value; }
        }

        [Description("Codice attribuito dall'eventuale servizio di invio vaccini")]
        public string CodiceInvio { get; set; }

        public bool? CampagnaVaccinale
        {
            get { return campagnaVaccinale; }
            set { campagnaVaccinale = value; }
        }

        public bool? PercorsoVaccinale
        {
            get { return percorsoVaccinale; }
            set { percorsoVaccinale = value; }
        }

        /// <summary>
        /// Unlike CategorieDiRischio and ReazioniAvverse, this list and MotivoVaccinazione have no
        /// initialiser and are null until assigned.
        /// </summary>
        public List<String> AssociazioneVaccinale { get; set; }

        public List<String> MotivoVaccinazione { get; set; }

        public String CodiceIstatLuogoVaccinazione { get; set; }

        public String CodiceDistrettoLuogoVaccinazione { get; set; }

        public String CodicePip { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add items without creating one. The setter
        /// accepts any list, null included.
        /// </summary>
        private List<CATEGORIA_RISCHIO> categorieDiRischio = new List<CATEGORIA_RISCHIO>();

        public List<CATEGORIA_RISCHIO> CategorieDiRischio
        {
            get { return categorieDiRischio; }
            set { categorieDiRischio = value; }
        }

        public String Gravidanza { get; set; }

        public String LuogoCodice { get; set; }

        public String PregressoCovid { get; set; }

        public String TamponeCovid { get; set; }

        public String RecapitoEmail { get; set; }

        public String RecapitoCellulare { get; set; }

        public String NoVaxCodice { get; set; }

        public String NoVaxDescrizione { get; set; }

        public String ImportTimestamp { get; set; }

        public DateTime? DataReazioneAvversa { get; set; }

        /// <summary>
        /// Same pattern as categorieDiRischio: an empty list by default, replaceable through
        /// ReazioniAvverse.
        /// </summary>
        List<ReazioneAvversaVaccino> reazioniAvverse = new List<ReazioneAvversaVaccino>();

        public List<ReazioneAvversaVaccino> ReazioniAvverse { get => reazioniAvverse; set => reazioniAvverse = value; }

        public bool? Oscurato { get; set; }

        public string AccompagnatoreCodiceFiscale { get; set; }


        /// <summary>
        /// Pairs keys[i] with values[i] and applies each pair in order, so a key repeated later
        /// overwrites the earlier value. values must have at least keys.Length entries; extra
        /// values are ignored.
        /// </summary>
        public void Load(string[] keys, string[] values)
		{
            for (int i = 0; i < keys.Length; i++)
			{
                this.SetValuey(keys[i], values[i]);
			}
		}

		/// <summary>
		/// Handles eight key names. Any other key, case differences included, is ignored without
		/// error. "lotto" stores the raw string, so its 14+6 layout depends on what the caller
		/// passes.
		/// </summary>
		public void SetValuey(string key_name, string value)
		{
            switch (key_name)
            {
                case "nome_vaccino":
                    this.tipo = value;
                    break;

                case "breve_nota_vaccino":
                    this.note = value;
                    break;

                case "data_scadenza":
                    DateTime scad;
                    // TryParse uses the current culture. A bad or empty string stores null.
                    this.data_scad = DateTime.TryParse(value, out scad) ? scad : (DateTime?)null;
                    break;

                case "data_esecuzione":
                    DateTime esec;
                    // Same as data_scadenza: an unparsable value becomes null.
                    this.data_esecuzione = DateTime.TryParse(value, out esec) ? esec : (DateTime?)null;
                    break;

                case "nome_farmaco":
                    // Nome farmaco and the two risk category keys go through their properties,
                    // which store the value unchanged.
                    this.NomeFarmaco = value;
                    break;

                case "codice_mw_categoria_rischio_vaccino":
                    this.CodiceCatRischio = value;
                    break;

                case "nome_categoria_rischio_vaccino":
                    this.DescrizioneCatRischio = value;
                    break;

                case "lotto":
                    this.lotto = value;
                    break;

            }
        }

		/// <summary>
		/// Returns the value for the same eight keys SetValuey accepts, and String.Empty for any
		/// other key.
		/// </summary>
		public string ValueFromKey(string key_name)
        {
            string ret = string.Empty;
            
            // Nome vaccino and breve_nota_vaccino return their field. The last four keys return
            // theirs directly, so they can yield null (for example NomeFarmaco never set), while
            // the keys routed through ret yield String.Empty for a missing date.
            switch (key_name)
            {
                case "nome_vaccino":
                    ret = this.tipo;
                    break;

                case "data_esecuzione":
                    if (!this.data_esecuzione.HasValue)
                        break;

                    DateTime scad_esec = this.data_esecuzione.Value;

                    // new DateTime() is 0001-01-01 00:00:00, which is treated like a missing date.
                    // Any other value keeps only its date part: 5 March 2024 14:30 gives
                    // "2024-03-05", which SetValuey's TryParse reads back as midnight of that day.
                    ret = DateTime.Equals(new DateTime(), scad_esec) ? String.Empty : scad_esec.ToString("yyyy-MM-dd");
                    break;

                case "data_scadenza":
                    if (!this.data_scad.HasValue)
                        break;

                    DateTime scad = this.data_scad.Value; 

                    // Same rule as data_esecuzione, applied to the vaccine's expiry date rather
                    // than the lotto expiry slot.
                    ret = DateTime.Equals(new DateTime(), scad) ? String.Empty : scad.ToString("yyyy-MM-dd");
                    break;

                case "breve_nota_vaccino":
                    ret = this.note;
                    break;


                case "nome_farmaco": return this.NomeFarmaco;

                case "codice_mw_categoria_rischio_vaccino": return this.CodiceCatRischio;

                case "nome_categoria_rischio_vaccino": return this.DescrizioneCatRischio;

                case "lotto": return this.lotto;

            }
            


            return ret;
        }

    }

    /// <summary>
    /// Item type of Vaccino.CategorieDiRischio: one risk category with its type, two codes and a
    /// description, and no logic of its own.
    /// </summary>
    public class CATEGORIA_RISCHIO
	{
        private TipoCategoriaRischio tipo_categoria;
        private string codiceMillewin;
        private string codiceEsportazione;
       private string descrizioneCategoria;

        public TipoCategoriaRischio TipoCategoriaRischio
        {
            get { return tipo_categoria; }
            set { tipo_categoria = value; }
        }

        public string CodiceMillewin
        {
            get { return codiceMillewin; }
            set { codiceMillewin = value; }
        }
        
        public string CodiceEsportazione
        {
            get { return codiceEsportazione; }
            set { codiceEsportazione = value; }
        }

        public string DescrizioneCategoriaDiRischio
        {
            get { return descrizioneCategoria; }
            set { descrizioneCategoria = value; }
        }
    }

    /// <summary>
    /// Item type of Vaccino.ReazioniAvverse. The parameterless constructor leaves every property
    /// null, and the other sets only TipoReazione.
    /// </summary>
    public class ReazioneAvversaVaccino
    {
        public TipoReazioneAvversa? TipoReazione { get; set; }
        public DateTime? DataReazioneAvversa { get; set; }
        public string DescrizioneReazioneAvversa { get; set; }

        public ReazioneAvversaVaccino() { }

        public ReazioneAvversaVaccino(TipoReazioneAvversa t)
        {
            this.TipoReazione = t;
        }


    }
}
