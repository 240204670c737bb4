/*
 * Plain data holders with no I/O: User gathers one person's identity fields, account details, type
 * and two lists, and ProjectInfo describes one licensed project with its expiry. A User's
 * ProgettiInfo list holds ProjectInfo objects. ProjectInfo works out Expired, the day count and
 * Status once, in its constructor, from a signed day offset. Later changes to ExpiredDate, Expired
 * or the 14-day threshold do not recompute Status.
 */
using System;
using System.Collections.Generic;

namespace MilleUpdater
{
    /// <summary>
    /// Every member is a field behind a get/set property, so any caller can change any value after
    /// construction.
    /// </summary>
    public class User
    {
        string username;
        string codice;
        string cognome;
        string nome;
        TipoUtente tipo;
        string codiceRegionale;
        string codiceRegione;
        string codiceFiscale;
        string codiceAsl;
        string password;
        string email;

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
        public TipoUtente Tipo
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

        /// <summary>
        /// Both lists start empty, so callers can add to them without a null check; the setters can
        /// still replace them with another list or with null.
        /// </summary>
        List<String> titolariAssociati = new List<String>();
        List<ProjectInfo> progetti_info = new List<ProjectInfo>();


        public List<String> TitolariAssociati
        {
            get { return titolariAssociati; }
            set { titolariAssociati = value; }
        }
        public List<ProjectInfo> ProgettiInfo
        {
            get { return progetti_info; }
            set { progetti_info = value; }
        }
    }



    public class ProjectInfo
    {
        #region attributi
        /// <summary>
        /// Name has no setter, so the constructor is the only place that sets it.
        /// </summary>
        private string _name = string.Empty;        
        private string _code = string.Empty;
        private string _description = string.Empty;
        private DateTime _expired_date;
        /// <summary>
        /// The constructor sets this from the sign of the day offset. Setting Expired afterwards
        /// does not change Status.
        /// </summary>
        private bool _expired = false;
        /// <summary>
        /// Holds the absolute number of days; whether they are before or after the expiry is kept
        /// only in _expired.
        /// </summary>
        private int _day_after_or_before_expider_date;
        /// <summary>
        /// Threshold in days, inclusive, under which a project that has not expired is marked Due.
        /// It is read only in the constructor, so setting it later does not reclassify the project.
        /// </summary>
        private int _n_day_before_expired_date_for_chek_licenze_avaibility = 14;
        private ProjectStatus _status = ProjectStatus.Active;
        private ProjecUpdateStatus _update_status = ProjecUpdateStatus.Updated;
        #endregion 
        

        #region proprietà
        public string Name
        {
            get { return _name; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        
        public DateTime ExpiredDate
        {
            get { return _expired_date; }
            set { _expired_date = value; }
        }

        public bool Expired
        {
            get { return _expired; }
            set { _expired = value; }
        }

        public int DayAfterOrBeforeExpiderDate
        {
            get { return _day_after_or_before_expider_date; }
        }

        public int NumDayBeforeExpiredDateForChekLicenzeAvaibility
        {
            get { return _n_day_before_expired_date_for_chek_licenze_avaibility; }
            set { _n_day_before_expired_date_for_chek_licenze_avaibility = value; }
        }
        public ProjectStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public ProjecUpdateStatus UpdateStatus
        {
            get { return _update_status; }
            set { _update_status = value; }
        }
        #endregion
                      

        #region costruttori
        /// <summary>
        /// Example traces: offset -3 gives Expired true, 3 days, Status Expired; offset 10 gives
        /// Due because 10 &lt;= 14; offset 14 or 0 also gives Due; offset 20 keeps the default
        /// Status Active. UpdateStatus is not touched here and stays Updated.
        /// </summary>
        public ProjectInfo(string name, string code, string description, DateTime expired_date, int day_after_or_before_expired_date)
        {
            _name = name;
            _code = code;
            _description = description;
            _expired_date = expired_date;
            _expired = day_after_or_before_expired_date < 0;
            // Math.Abs throws OverflowException for int.MinValue, so that offset makes
            // construction fail.
            _day_after_or_before_expider_date = Math.Abs(day_after_or_before_expired_date);

            if (_expired == true)
            {
                _status = ProjectStatus.Expired;
            }
            else
            {
                // Reached only for offsets of zero or more, so Due means the expiry is within the
                // threshold days ahead.
                if (_day_after_or_before_expider_date <= _n_day_before_expired_date_for_chek_licenze_avaibility)
                    _status = ProjectStatus.Due;
            }
        }
        #endregion        
    }
}
