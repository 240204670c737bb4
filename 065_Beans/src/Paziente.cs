/*
 * Holds a patient record built on PazienteBase and converts it to other forms. Paziente adds
 * holder, health-card, blood group, privacy and clinical fields, each kept in a plain backing
 * field, and ValueFromKey returns a chosen set of them as strings looked up by key name.
 * PazienteExtensionMethods builds a Patient from any IPaziente. Its string overload picks one
 * entry of IdentificativoEsterno by key, then passes that pair to the overload that copies the
 * registry and health-card data across. No state is shared between calls, so each call reads the
 * patient as it is at that moment.
 */
using Beans.Beans;
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Beans;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Beans
{
    public class Paziente : PazienteBase, IPaziente
    {

        public Paziente() : base() { }

        /// <summary>
        /// Null means no holder is set, and ValueFromKey then answers "id_titolare" with an empty
        /// string instead of reading IdEsa.
        /// </summary>
        private IdMwUser idtitolare = null;
        private string cftitolare;
        private string crtitolare;
        /// <summary>
        /// This field and the three card identifiers below start as String.Empty, not null, so a
        /// patient with no card data reads back empty strings, and GetPazienteDemat copies those
        /// into Patient; gruppo_sanguigno and rh have no initializer and start as null.
        /// </summary>
        private string codicetesserasanitaria = String.Empty;
        private string gruppo_sanguigno;
        private string rh;
        private string identificativoIstituzioneTessera = String.Empty;
        private string identificativoPersonaleTessera = String.Empty;
        private string codiceNazioneTessera = String.Empty;
        /// <summary>
        /// With no initializer, an unset level holds the enum's zero value, which ValueFromKey
        /// reports as "0" for "privacy_autorizzazione".
        /// </summary>
        private LivelloPrivacy livelloprivacy;
        /// <summary>
        /// Maps a source code to this patient's identifier in that source; it starts empty, and
        /// because dictionary keys are unique the lookup in GetPazienteDemat finds at most one
        /// entry per source code.
        /// </summary>
        private Dictionary<string, string> identificativoEsterno = new Dictionary<string, string>();
        /// <summary>
        /// Nullable, so "no level set" stays distinct from every PrivacySole value; unlike
        /// LivelloPrivacy, ValueFromKey never reads it.
        /// </summary>
        private PrivacySole? livelloPrivacySole = null;

        public IdMwUser IDTitolare
        {
            get { return idtitolare; }
            set { idtitolare = value; }
        }

        public string CFTitolare
        {
            get { return cftitolare; }
            set { cftitolare = value; }
        }

        public string CodiceRegionaleTitolare
        {
            get { return crtitolare; }
            set { crtitolare = value; }
        }

        public string CodiceTesseraSanitaria
        {
            get { return codicetesserasanitaria; }
            set { codicetesserasanitaria = value; }
        }

        public string GruppoSanguigno
        {
            get { return gruppo_sanguigno; }
            set { gruppo_sanguigno = value; }
        }

        public string Rh
        {
            get { return rh; }
            set { rh = value; }
        }

        /// <summary>
        /// The setter replaces the whole dictionary rather than merging, so entries held by the
        /// previous instance are not carried over.
        /// </summary>
        public Dictionary<string, string> IdentificativoEsterno
        {
            get { return identificativoEsterno; }
            set { identificativoEsterno = value; }
        }

        private Famiglia _famigliaPaziente = null;
        public Famiglia FamigliaPaziente
        {
            get { return _famigliaPaziente; }
            set { _famigliaPaziente = value; }
        }

        private IPazienteBase referente = null;
        public IPazienteBase Referente
        {
            get { return referente; }
            set { referente = value; }
        }

        private string noteEmergenza;
        public string NoteEmergenza
        {
            get { return noteEmergenza; }
            set { noteEmergenza = value; }
        }

        private string flash;
        public string Flash
        {
            get { return flash; }
            set { flash = value; }
        }

        private string storiaClinica;
        public string StoriaClinica
        {
            get { return storiaClinica; }
            set { storiaClinica = value; }
        }

        private bool isDonatore = false;
        public bool IsDonatore
        {
            get { return isDonatore; }
            set { isDonatore = value; }
        }

        private bool isDonatoreOrgani = false;
        public bool IsDonatoreOrgani
        {
            get { return isDonatoreOrgani; }
            set { isDonatoreOrgani = value; }
        }

        private string notaPrivacy;
        public string NotaPrivacy
        {
            get { return notaPrivacy; }
            set { notaPrivacy = value; }
        }

        private string etnicita;
        public string Etnicita
        {
            get { return etnicita; }
            set { etnicita = value; }
        }

        private string servizioMilitare;
        public string ServizioMilitare
        {
            get { return servizioMilitare; }
            set { servizioMilitare = value; }
        }

        /// <summary>
        /// Null means no expiry is known, and GetPazienteDemat passes that null through unchanged.
        /// </summary>
        private DateTime? scadenzaTesseraSantiaria = null;
        public DateTime? ScadenzaTesseraSantiaria
        {
            get { return scadenzaTesseraSantiaria; }
            set { scadenzaTesseraSantiaria = value; }
        }

        public string IdentificativoIstituzioneTessera
        {
            get { return identificativoIstituzioneTessera; }
            set { identificativoIstituzioneTessera = value; }
        }

        public string IdentificativoPersonaleTessera
        {
            get { return identificativoPersonaleTessera; }
            set { identificativoPersonaleTessera = value; }
        }

        public string CodiceNazioneTessera
        {
            get { return codiceNazioneTessera; }
            set { codiceNazioneTessera = value; }
        }

        public LivelloPrivacy LivelloPrivacy
        {
            get { return livelloprivacy; }
            set { livelloprivacy = value; }
        }

        public PrivacySole? LivelloPrivacySole
        {
            get { return livelloPrivacySole; }
            set { livelloPrivacySole = value; }
        }

        private string avvertenza;

        public string Avvertenza
        {
            get { return avvertenza; }
            set { avvertenza = value; }
        }

        /// <summary>
        /// Each patient starts with its own EsamiFemminili instance, so EsamiDonna returns an
        /// object, not null, until a caller assigns something else.
        /// </summary>
        private EsamiFemminili _esamiDonna = new EsamiFemminili();

        public EsamiFemminili EsamiDonna
        {
            get { return _esamiDonna; }
            set { _esamiDonna = value; }
        }

        private string _organiMancanti = null;
        public string OrganiMancanti
        {
            get
            { return _organiMancanti; }
            set
            { _organiMancanti = value; }
        }

        public MenopausaCause? CauseMenopausa { get; set; } = null;

        /// <summary>
        /// Keyed by int and valued by string; it starts empty, and the Impianti setter swaps the
        /// whole dictionary.
        /// </summary>
        private Dictionary<int, string> dizImpianti = new Dictionary<int, string>();

        public Dictionary<int, string> Impianti
        {
            get { return dizImpianti; }
            set { dizImpianti = value; }
        }

        #region IPazienteTsEx

        /// <summary>
        /// Il metodo restituisce il valore stringa relativo alla chiave passata nel parametro
        /// In caso la chiave non sia riconosciuta, il metodo restituisce una stringa vuota
        /// </summary>
        public string ValueFromKey(string key_name)
        {
            // The switch has no default, so starting from String.Empty is what makes an unknown or
            // null key return an empty string; a matched key whose source property is null still
            // returns null.
            String result = string.Empty;

            // Matching is exact and case-sensitive. Each "\\" in the path-style literals is one
            // backslash at run time, so a caller passes persona\domicilio\indirizzo\cap. Where two
            // labels share one case, the short key and its path form return the same value.
            switch (key_name)
            {
                case "nome":
                    result = this.Nome;
                    break;
                case "cognome":
                    result = this.Cognome;
                    break;
                case "codice_fiscale":
                    result = this.CodiceFiscale;
                    break;
                case "data_nascita":
                    // Uses the fixed pattern yyyy-MM-dd, so 5 March 1980 gives "1980-03-05"; a
                    // date with no value gives an empty string. The mmg_data_scelta and
                    // mmg_data_revoca cases below format their dates the same way.
                    result = (this.DataNascita.HasValue) ? this.DataNascita.Value.ToString("yyyy-MM-dd") : string.Empty;
                    break;
                case "privacy_autorizzazione":
                    // Returns the enum's underlying number, not its name: a level whose value is 2
                    // comes back as "2".
                    result = ((int)this.livelloprivacy).ToString();
                    break;
                case "id_titolare":
                    result = (this.IDTitolare != null) ? this.IDTitolare.IdEsa : string.Empty;
                    break;
                case "hex_id_paziente_mw":
                    result = (this.IdMw.IdEsa);
                    break;
                case "sesso":
                    // Only Sesso.M maps to "M"; every other Sesso value maps to "F".
                    result = (this.Sesso.Equals(Eu.Teltaza.MilleCommons.Beans.Sesso.M)) ? "M" : "F";
                    break;
                case "domicilio_comune":
                case "persona\\domicilio\\indirizzo\\comune":
                    result = this.Domicilio.Comune.Nome;
                    break;
                case "domicilio_provincia":
                case "persona\\domicilio\\indirizzo\\sigla_provincia":
                    result = this.Domicilio.Comune.Provincia;
                    break;
                case "domicilio_indirizzo":
                    // Joins street and number with one space, so "X" and "7" give "X 7"; a null
                    // number still leaves the trailing space, because string concatenation treats
                    // null as empty.
                    result = this.Domicilio.Via + " " + this.Domicilio.Numero;
                    break;

                case "persona\\nascita\\comune":
                    result = this.ComuneNascita;
                    break;
                case "persona\\nascita\\sigla_provincia":
                    result = this.ProvinciaNascita;
                    break;
                case "persona\\domicilio\\indirizzo\\via_piazza":
                    result = this.Domicilio.Via;
                    break;
                case "persona\\domicilio\\indirizzo\\numero_civico":
                    result = this.Domicilio.Numero;
                    break;
                case "persona\\domicilio\\indirizzo\\cap":
                    result = this.Domicilio.Comune.Cap;
                    break;

                case "persona\\residenza\\indirizzo\\via_piazza":
                    result = this.Residenza.Via;
                    break;
                case "persona\\residenza\\indirizzo\\numero_civico":
                    result = this.Residenza.Numero;
                    break;
                case "persona\\residenza\\indirizzo\\comune":
                    result = this.Residenza.Comune.Nome;
                    break;
                case "persona\\residenza\\indirizzo\\sigla_provincia":
                    result = this.Residenza.Comune.Provincia;
                    break;
                case "persona\\residenza\\indirizzo\\cap":
                    result = this.Residenza.Comune.Cap;
                    break;


                case "persona\\telefono\\numero_telefono":
                    result = this.Telefono;
                    break;
                case "asl_di_appartenenza\\asl\\codice_asl":
                    result = this.Appartenenza.Codice;
                    break;
                case "asl_di_assistenza\\asl\\codice_asl":
                    result = this.Assistenza.Codice;
                    break;
                case "gruppo_sanguigno":
                    // Reads the backing fields directly, which gives the same values as the
                    // GruppoSanguigno and Rh properties.
                    result = this.gruppo_sanguigno;
                    break;
                case "attributi_paziente\\rh":
                    result = this.rh;
                    break;
                case "mmg_data_scelta":
                    result = (this.MmgDataScelta.HasValue) ? this.MmgDataScelta.Value.ToString("yyyy-MM-dd") : string.Empty;
                    break;
                case "mmg_data_revoca":
                    result = (this.MmgDataRevoca.HasValue) ? this.MmgDataRevoca.Value.ToString("yyyy-MM-dd") : string.Empty;
                    break;

            }

            return result;

        }

        #endregion IPazienteTsEx
    }







    /// <summary>
    /// Works on any IPaziente, not only on Paziente, and creates a new Patient on every call.
    /// </summary>
    public static class PazienteExtensionMethods
    {
        /// <summary>
        /// If no key equals idCodiceFontePredefinito, including when it is null, FirstOrDefault
        /// yields default(KeyValuePair), whose Key and Value are both null. That empty pair is
        /// still passed on and stored in IdAnagraficoDiProgetto.
        /// </summary>
        public static Patient GetPazienteDemat(this IPaziente paziente, String idCodiceFontePredefinito)
        {
            //Valori di default
            var IdAnagraficoDiProgetto = paziente.IdentificativoEsterno.Where(i => i.Key.Equals(idCodiceFontePredefinito)).FirstOrDefault();

            return paziente.GetPazienteDemat(IdAnagraficoDiProgetto);
        }

        public static Patient GetPazienteDemat(this IPaziente paziente, KeyValuePair<string, string> idAnagraficoDiProgetto)
        {
            var patientDemat = new Patient();

            //ANAGRAFICA
            patientDemat.Cognome = paziente.Cognome;
            patientDemat.Nome = paziente.Nome;
            patientDemat.Titolo = paziente.Titolo;
            patientDemat.CodiceFiscale = paziente.CodiceFiscale;
            patientDemat.CodiceSanitario = paziente.CodiceSanitario;
            // The convention becomes the string "true" or "false"; any TipoConvenzione other than
            // Convenzione.SSN gives "false".
            patientDemat.AssistitoSsn = paziente.TipoConvenzione == Convenzione.SSN ? "true" : "false";
            patientDemat.Sesso = (Eu.Teltaza.MilleCommons.Beans.Sesso?)paziente.Sesso;
            patientDemat.Email = paziente.Email;
            patientDemat.Cellulare = paziente.Cellulare;
            patientDemat.Telefono = paziente.Telefono;
            patientDemat.AslAppartenenza = paziente.Appartenenza;
            patientDemat.AslAssistenza = paziente.Assistenza;
            patientDemat.Domicilio = paziente.Domicilio;
            patientDemat.Residenza = paziente.Residenza;
            // Null-conditional read: a patient with no Decesso gets a null death date instead of
            // an exception.
            patientDemat.DecessoData = paziente.Decesso?.Data;
            patientDemat.NascitaData = paziente.DataNascita;
            // The birthplace is not stored as one object, so a new Comune is assembled from four
            // separate birth fields; the result is a non-null Comune even when none of them is
            // set.
            patientDemat.NascitaComune = new Comune {
                Nome = paziente.ComuneNascita,
                CodiceIstat = paziente.CodiceComuneNascita,
                Provincia = paziente.ProvinciaNascita,
                CodiceCatastale = paziente.CodiceCatastaleComuneNascita
            };

            // TESSERA SANITARIA
            patientDemat.CodiceTesseraSanitaria = paziente.CodiceTesseraSanitaria;
            patientDemat.ScadenzaTesseraSantiaria = paziente.ScadenzaTesseraSantiaria;
            patientDemat.CodiceNazioneTessera = paziente.CodiceNazioneTessera;
            patientDemat.IdentificativoIstituzioneTessera = paziente.IdentificativoIstituzioneTessera;
            patientDemat.IdentificativoPersonaleTessera = paziente.IdentificativoPersonaleTessera;

            // The pair is stored as given, with no check on its Key, so the default pair from the
            // string overload arrives here unchanged.
            patientDemat.IdAnagraficoDiProgetto = idAnagraficoDiProgetto;

            return patientDemat;
        }
    }

}
