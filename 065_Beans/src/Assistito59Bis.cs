/*
 * Extends Paziente with birth and domicile municipality codes, a domicile address, an error flag
 * with type and description, lists of Ricovero, PPIP and Visita entries, one PDTA object, and
 * grid-selection and simulation flags. One constructor copies the inherited patient fields from an
 * existing Paziente one by one. It leaves the added data at its defaults for the caller to fill.
 * The added members are plain stored properties, and CodiceAssistito simply exposes the inherited
 * Id.
 */
using System.Collections.Generic;

namespace Beans
{
     public class Assistito59Bis : Paziente
     {
        #region variabili
        /// <summary>
        /// These codes and the domicile address are separate from the inherited ComuneNascita,
        /// CodiceComuneNascita, CodiceCatastaleComuneNascita and Domicilio. Nothing here keeps them
        /// in step, and the copy constructor does not fill them.
        /// </summary>
        string comunenascitacodicecatastale;
        string comunenascitacodiceistat;
        string comunedomiciliocodicecatastale;
        string comunedomiciliocodiceistat;
        string indirizzodomicilio;
        /// <summary>
        /// Starts false, with tipoErrore at the enum's zero value and descErrore null, so a reader
        /// should check Errore before relying on the other two.
        /// </summary>
        bool errore = false;
        global::Beans.tipoErrore tipoErrore;
        string descErrore;

        /// <summary>
        /// The three lists and the PDTA are created with the object, so callers can add to them at
        /// once. Their setters accept null, and after that the caller must check for null again.
        /// </summary>
        List<global::Beans.Ricovero> ricoveri= new List<Ricovero>();
        List<global::Beans.PPIP> ppips= new List<PPIP> ();
        List<global::Beans.Visita> visite= new List<Visita> ();
        PDTA pdta = new PDTA();
        #endregion
        #region costruttori
        /// <summary>
        /// Costruttore di default
        /// </summary>
        public Assistito59Bis()
         {
         }
        /// <summary>
        /// Costruttore usato dalla business logic multiscelta
        /// </summary>
        public Assistito59Bis(Paziente p)
        {
            // Copies the inherited properties from p one at a time, and a null p throws
            // NullReferenceException at this first line. Only the properties listed here are
            // carried over, so a property added to Paziente needs its own line here to be copied.
            // The members added by this class, lists included, keep their defaults.
            this.IdMw = p.IdMw;
            this.Cognome = p.Cognome;
            this.Nome = p.Nome;
            this.DataNascita = p.DataNascita;
            this.CodiceFiscale = p.CodiceFiscale;
            this.ComuneNascita = p.ComuneNascita;
            this.ProvinciaNascita = p.ProvinciaNascita;
            this.CodiceComuneNascita = p.CodiceComuneNascita;
            this.CodiceCatastaleComuneNascita = p.CodiceCatastaleComuneNascita;
            this.Residenza = p.Residenza;
            this.Domicilio = p.Domicilio;
            this.Sesso = p.Sesso;
            this.Appartenenza = p.Appartenenza;
            this.Assistenza = p.Assistenza;
            this.CodiceSanitario = p.CodiceSanitario;
            this.Email = p.Email;
            this.Cellulare = p.Cellulare;
            this.Telefono = p.Telefono;
            this.Lingua = p.Lingua;
            this.ErrorMessage = p.ErrorMessage;
            this.IsSSN = p.IsSSN;
            this.TipoConvenzione = p.TipoConvenzione;
            this.DettaglioConvenzione = p.DettaglioConvenzione;
            this.MmgDataScelta = p.MmgDataScelta;
            this.MmgDataRevoca = p.MmgDataRevoca;
            this.Titolo = p.Titolo;
            this.Istruzione = p.Istruzione;
            this.StatoCivile = p.StatoCivile;
            this.StatoRevoca = p.StatoRevoca;
            this.Decesso = p.Decesso;
            this.IDTitolare = p.IDTitolare;
            this.CFTitolare = p.CFTitolare;
            this.CodiceRegionaleTitolare = p.CodiceRegionaleTitolare;
            this.CodiceTesseraSanitaria = p.CodiceTesseraSanitaria;
            this.GruppoSanguigno = p.GruppoSanguigno;
            this.Rh = p.Rh;
            this.NoteEmergenza = p.NoteEmergenza;
            this.Flash = p.Flash;
            this.StoriaClinica = p.StoriaClinica;
            this.IsDonatore = p.IsDonatore;
            this.IsDonatoreOrgani = p.IsDonatoreOrgani;
            this.NotaPrivacy = p.NotaPrivacy;
            this.Etnicita = p.Etnicita;
            this.ServizioMilitare = p.ServizioMilitare;
            this.ScadenzaTesseraSantiaria = p.ScadenzaTesseraSantiaria;
            this.IdentificativoIstituzioneTessera = p.IdentificativoIstituzioneTessera;
            this.IdentificativoPersonaleTessera = p.IdentificativoPersonaleTessera;
            this.CodiceNazioneTessera = p.CodiceNazioneTessera;
            this.LivelloPrivacy = p.LivelloPrivacy;
            this.IdentificativoEsterno = p.IdentificativoEsterno;
        }
        #endregion
        

        #region getter-setter
     
        /// <summary>
        /// Replacing the list drops the one created with the object, and code holding a reference
        /// to the old list no longer sees changes.
        /// </summary>
        public List<global::Beans.Ricovero> Ricoveri
        {
            get { return ricoveri; }
            set { ricoveri = value; }
        }

        public List<global::Beans.PPIP> Ppips
        {
            get { return ppips; }
            set { ppips = value; }
        }

        public List<global::Beans.Visita> Visite
        {
            get { return visite; }
            set { visite = value; }
        }

        public string ComuneNascitaCodiceCatastale
        {
            get { return comunenascitacodicecatastale; }
            set { comunenascitacodicecatastale = value; }
        }

        public string ComuneNascitaCodiceIstat
        {
            get { return comunenascitacodiceistat; }
            set { comunenascitacodiceistat = value; }
        }

        public string ComuneDomicilioCodiceCatastale
        {
            get { return comunedomiciliocodicecatastale; }
            set { comunedomiciliocodicecatastale = value; }
        }

        public string ComuneDomicilioCodiceIstat
        {
            get { return comunedomiciliocodiceistat; }
            set { comunedomiciliocodiceistat = value; }
        }

        public string IndirizzoDomicilio
        {
            get { return indirizzodomicilio; }
            set { indirizzodomicilio = value; }
        }

        public bool Errore
        {
            get { return errore; }
            set { errore = value; }
        }

        public global::Beans.tipoErrore TipoErrore
        {
            get { return this.tipoErrore; }
            set { this.tipoErrore = value; }
        }

        public string DescErrore
        {
            get { return descErrore; }
            set { descErrore = value; }
        }

        /// <summary>
        /// Never null after construction unless a caller assigns null.
        /// </summary>
        public global::Beans.PDTA PDTA
        {
            get { return pdta; }
            set { pdta = value; }
        }

        /// <summary>
        /// The patient's code in the flow screens (the Millewin patient id).
        /// </summary>
        public string CodiceAssistito
        {
            // Read-only with no field of its own: it returns the inherited Id, so it changes
            // whenever Id does.
            get { return this.Id; }
        }

        /// <summary>
        /// Ticked in the flow screens' grid; null until the user touches the row.
        /// </summary>
        public bool? Seleziona { get; set; }

        /// <summary>
        /// The entry is a simulation, not a real patient (dropped from the send with profile "8").
        /// </summary>
        public bool IsSimulazione { get; set; }

        /// <summary>
        /// "X" for a patient already exported (the flow screens count and can hide them)
        /// </summary>
        public string IsDeceduto { get; set; }

       
        #endregion

    }
}
