/*
 * Builds a user from any IUser by copying its identity, contract and registration fields, then
 * adds licence flags, an entry flag and two send counters that only this class holds. The
 * constructor fills the inherited part. The six added values are plain read-write properties that
 * the caller must set afterwards.
 */
namespace Beans
{
  public  class ACNUser:User
    {
        /// <summary>
        /// The constructor sets none of these four flags or the two counters below, so a new
        /// instance starts with every flag false and both counters at zero.
        /// </summary>
        bool halicenza;
        bool halicenza_solo_inps;
        bool halicenza_solo_melsarix;
        bool puoentrare;
        /// <summary>
        /// Nothing here increments the counters. Whoever sends a certificate must read the value,
        /// change it and write it back.
        /// </summary>
        int progressivoinviocertmalattia;
        int progressivoinviocertinvalidita;

        #region costruttore
        /// <summary>
        /// Copies seventeen properties from mwUser onto the inherited ones, and only those
        /// seventeen. A null mwUser throws NullReferenceException at the first read.
        /// </summary>
        public ACNUser(IUser mwUser)
        {
            this.Password = mwUser.Password;
            this.Username = mwUser.Username;
            this.IdMw = mwUser.IdMw;
            this.Cognome = mwUser.Cognome;
            this.Nome = mwUser.Nome;
            this.Tipo = mwUser.Tipo;
            this.Contratto = mwUser.Contratto;
            this.SonoOspite = mwUser.SonoOspite;
            this.CodiceStrutturaSanitaria = mwUser.CodiceStrutturaSanitaria;
            this.CodiceRegionale = mwUser.CodiceRegionale;
            this.CodiceRegione = mwUser.CodiceRegione;
            this.CodiceFiscale = mwUser.CodiceFiscale;
            this.CodiceAsl = mwUser.CodiceAsl;
            this.CodiceDistretto = mwUser.CodiceDistretto;
            this.TitolariAssociati = mwUser.TitolariAssociati;
            this.Email = mwUser.Email;
            this.IsSostitutoCensitoAsl = mwUser.IsSostitutoCensitoAsl;
        }
        #endregion
        public bool HaLicenza
        {
            get
            {
                return halicenza;
            }
            set
            {
                halicenza = value;
            }
        }
        public bool HaLicenza_solo_inps
        {
            get
            {
                return halicenza_solo_inps;
            }
            set
            {
                halicenza_solo_inps = value;
            }
        }
        public bool HaLicenza_solo_melsarix
        {
            get
            {
                return halicenza_solo_melsarix;
            }
            set
            {
                halicenza_solo_melsarix = value;
            }
        }
        public bool PuoEntrare
        {
            get
            {
                return puoentrare;
            }
            set
            {
                puoentrare = value;
            }
        }

        public int ProgressivoInvioCertMalattia
        {
            get
            {
                return progressivoinviocertmalattia;
            }
            set
            {
                progressivoinviocertmalattia = value;
            }
        }

        public int ProgressivoInvioCertInvalidita
        {
            get
            {
                return progressivoinviocertinvalidita;
            }
            set
            {
                progressivoinviocertinvalidita = value;
            }
        }
    }
}
