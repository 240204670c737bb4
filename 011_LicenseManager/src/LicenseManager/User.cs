/*
 * Holds the account and registry data of one user, the list of projects linked to that user, and
 * the user's type. LicenseManagerApi.Update reads Tipo, CodiceFiscale, Username and ProgettiInfo,
 * and processes only Titolare users. Both lists start empty but have public setters that accept
 * null.
 */
using System;
using System.Collections.Generic;

namespace LicenseManager
{
    public enum TipoUtente_LM
    {
        Amministratore,
        Titolare,
        Sostituto,
        Collaboratore
    }
    public class User
    {
        private string username;
        private string codice;
        private string cognome;
        private string nome;
        private TipoUtente_LM tipo;
        private string codiceRegionale;
        private string codiceRegione;
        private string codiceFiscale;
        private string codiceAsl;
        /// <summary>
        /// Starts empty; the setter replaces the list reference itself rather than copying its
        /// items.
        /// </summary>
        List<String> titolariAssociati = new List<string>();
        private string password;
        private string email;
        private bool inBlackList = false;
        private bool exMillewin = false;
        /// <summary>
        /// Update iterates this list directly, so setting it to null makes Update throw
        /// NullReferenceException for a Titolare user.
        /// </summary>
        List<ProjectInfo> progetti_info = new List<ProjectInfo>();

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public string Codice
        {
            get { return codice; }
            set { codice = value; }
        }

        public string Cognome
        {
            get { return cognome; }
            set { cognome = value; }
        }

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public TipoUtente_LM Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public string CodiceRegionale
        {
            get { return codiceRegionale; }
            set { codiceRegionale = value; }
        }

        public string CodiceRegione
        {
            get { return codiceRegione; }
            set { codiceRegione = value; }
        }

        public string CodiceFiscale
        {
            get { return codiceFiscale; }
            set { codiceFiscale = value; }
        }

        public string CodiceAsl
        {
            get { return codiceAsl; }
            set { codiceAsl = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public bool InBlackList
        {
            get { return inBlackList; }
            set { inBlackList = value; }
        }

        public bool ExMillewin
        {
            get { return exMillewin; }
            set { exMillewin = value; }
        }

        public List<string> TitolariAssociati
        {
            get { return titolariAssociati; }
            set { titolariAssociati = value; }
        }

        public List<ProjectInfo> ProgettiInfo
        {
            get { return progetti_info; }
            set { progetti_info= value; }
        }

    }
}
