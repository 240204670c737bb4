/*
 * Holds a patient's base registry data as property pairs over private fields, implementing
 * IPazienteBase. Each instance gets fresh Indirizzo and Asl objects for its address and
 * health-authority members, and Email and Cellulare start empty, so these read non-null until a
 * caller assigns null. Other members start null or at their enum defaults. The obsolete Id and
 * IsSSN store nothing of their own: Id reads and writes idMw.IdStr, and IsSSN reads and writes
 * TipoConvenzione.
 */
using System;

using Eu.Teltaza.MilleCommons.Beans;
using Beans.Interface;

namespace Beans.Beans
{
    /// <summary>
    /// Paziente angrafica base con informazioni ereditate dai processi aziendali ed 
    /// utilizzate come riferimento in fase di interscambio dati
    /// </summary>
    public class PazienteBase : IPazienteBase
    {
        /// <summary>
        /// Backing store for both IdMw and the obsolete Id; it is null until either one is set.
        /// </summary>
        private IdMwPatient	idMw;
        private string errormessage;

		private string cognome;
		public string Cognome { get { return cognome; } set { cognome = value; } }

		private string nome;
		public string Nome { get { return nome; } set { nome = value; } }

		private DateTime? datanascita;
		public DateTime? DataNascita { get { return datanascita; } set { datanascita = value; } }

        private string codicefiscale;
        public string CodiceFiscale { get { return codicefiscale; } set { codicefiscale = value; } }

		private string comunenascita;
		public string ComuneNascita { get { return comunenascita; } set { comunenascita = value; } }

		private string codicecomunenascita;
		public string CodiceComuneNascita { get { return codicecomunenascita; } set { codicecomunenascita = value; } }

		private string codicecatastalecomunenascita;
		public string CodiceCatastaleComuneNascita { get { return codicecatastalecomunenascita; } set { codicecatastalecomunenascita = value; } }

		private string provincianascita;
		public string ProvinciaNascita { get { return provincianascita; } set { provincianascita = value; } }


		/// <summary>
		/// Residenza and Domicilio are separate instances, so writing a member of one never changes
		/// the other.
		/// </summary>
		private IAddress residenza = new Indirizzo();
		public IAddress Residenza { get { return residenza; } set { residenza = value; } }

		private IAddress domicilio = new Indirizzo(); 
		public IAddress Domicilio { get { return domicilio; } set { domicilio = value; } }

		private Sesso sesso;
		public Sesso Sesso { get { return sesso; } set { sesso = value; } }

        /// <summary>
        /// Appartenenza and Assistenza likewise start as two distinct Asl objects per patient.
        /// </summary>
        private IAsl appartenenza = new Asl();
        public IAsl Appartenenza { get { return appartenenza; } set { appartenenza = value; } }

        private IAsl assistenza = new Asl(); 
		public IAsl Assistenza { get { return assistenza; } set { assistenza = value; } }

		private string codiceSanitario;
		public string CodiceSanitario { get { return codiceSanitario; } set { codiceSanitario = value; } }

		private string email = string.Empty;
        public string Email { get { return email; } set { email = value; } }

        private string cellulare = string.Empty;
        public string Cellulare { get { return cellulare; } set { cellulare = value; } }

		private string telefono;
		public string Telefono { get { return telefono; } set { telefono = value; } }

		private Lingua lingua;
		public Lingua Lingua { get { return lingua; } set { lingua = value; } }

		/// <summary>
		/// Backed by errormessage, which is declared with idMw at the top of the class.
		/// </summary>
		public string ErrorMessage { get { return errormessage; } set { errormessage = value; } }

		private Convenzione? _convenzione;
		public Convenzione? TipoConvenzione 
        { 
            get { return _convenzione; } 
            set { _convenzione = value;  } 
        }

        private TipoAssistito? _dettaglioConvenzione;
        public TipoAssistito? DettaglioConvenzione { get { return _dettaglioConvenzione; } set { _dettaglioConvenzione = value; } }

        private Morte decesso;
        public Morte Decesso { get { return decesso; } set { decesso = value; } }

        public override string ToString()
        {
			// A null Cognome or Nome concatenates as empty, so a patient with only Nome set yields
			// the name with a leading space.
			return Cognome + " " + Nome;
        }

		[Obsolete]
        public String Id
        {
            // Returns null, not an empty string, when no IdMwPatient has been assigned.
            get { return idMw != null ? idMw.IdStr : null; }
            set
            {
                // Setting Id creates the IdMwPatient on demand, so after any set IdMw is non-null
                // even when the value was null.
                if (idMw == null) idMw = new IdMwPatient();
                idMw.IdStr = value;
            }
        }

        public IdMwPatient IdMw { get { return idMw; } set { idMw = value; } }

		[Obsolete]
		public bool IsSSN
		{
			// Only an exact SSN convention reads true; a null or any other convention reads false.
			get { return _convenzione == Convenzione.SSN ? true : false; }
			set
			{
				if (value == true)
				{
					_convenzione = Convenzione.SSN;
				}
				else
				{
					// Setting false clears only an SSN convention. For example, with
					// TipoConvenzione = Privato, IsSSN = false leaves Privato in place.
					if (_convenzione == Convenzione.SSN) _convenzione = null;
				}
			}
		}

        private DateTime? mmg_data_scelta;
        public DateTime? MmgDataScelta { get { return mmg_data_scelta; } set { mmg_data_scelta = value; } }

        private DateTime? mmg_data_revoca;
        public DateTime? MmgDataRevoca { get { return mmg_data_revoca; } set { mmg_data_revoca = value; } }

        private StatoAffiliazione statoRevoca;
        public StatoAffiliazione StatoRevoca { get { return statoRevoca; } set { statoRevoca = value; } }

		private string titolo;
		public string Titolo { get { return titolo; } set { titolo = value; } }

		private string istruzione;
		public string Istruzione { get { return istruzione; } set { istruzione = value; } }

		private string statoCivile;
		public string StatoCivile { get { return statoCivile; } set { statoCivile = value; } }

    }
}
