/*
 * Holds the data of one licensed project and, at construction, sorts it into Active, Due or
 * Expired using a signed day count and a day threshold. Status, Expired and ExpiredDate stay
 * writable, and setting them later does not recompute anything. UpdateStatus is only stored here.
 */
using System;

namespace LicenseManager
{
    /// <summary>
    /// Values are declared in this order, so a field left unassigned defaults to Updated.
    /// </summary>
    public enum ProjecUpdateStatus
    {
        Updated,
        Avaible,
        NotAvaible
    }
    public enum ProjectStatus
    {
        Active,
        Due,
        Expired
    }
    public class ProjectInfo
    {
        private String _name = string.Empty;
        private String _code = string.Empty;
        private String _description = string.Empty;
        private DateTime _expired_date;
        private Boolean _expired;
        private Int32 _day_after_or_before_expider_date;
        /// <summary>
        /// Threshold used by the five-argument constructor, which passes this field's initial value
        /// of 14 to set_data.
        /// </summary>
        private Int32 _n_day_before_expired_date_for_chek_licenze_avaibility = 14;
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
        public Boolean Expired
        {
            get { return _expired; }
            set { _expired= value; }
        }
        public Int32 DayAfterOrBeforeExpiderDate
        {
            get { return _day_after_or_before_expider_date; }
        }

        public Int32 NumDayBeforeExpiredDateForChekLicenzeAvaibility
        {
            get { return _n_day_before_expired_date_for_chek_licenze_avaibility; }
            set { _n_day_before_expired_date_for_chek_licenze_avaibility = value; }
        }

        public ProjectInfo(String name, String code, string description, DateTime expired_date, Int32 day_after_or_before_expired_date)
        {
            set_data(name, code, description, expired_date, day_after_or_before_expired_date, _n_day_before_expired_date_for_chek_licenze_avaibility);
        }
        public ProjectInfo(String name, String code, string description, DateTime expired_date, Int32 day_after_or_before_expired_date, Int32 n_day_before_expired_date_for_chek_licenze_avaibility)
        {
            set_data(name, code, description, expired_date, day_after_or_before_expired_date, n_day_before_expired_date_for_chek_licenze_avaibility);
        }

        private void set_data(String name, String code, string description, DateTime expired_date, Int32 day_after_or_before_expired_date, Int32 n_day_before_expired_date_for_chek_licenze_avaibility)
        {
            _name = name;
            _code = code;
            _description = description;
            _expired_date = expired_date;
            // A negative count means the expiry date has passed. The sign is kept in Expired and
            // the magnitude in DayAfterOrBeforeExpiderDate, so -5 becomes Expired true with 5
            // days.
            _expired = day_after_or_before_expired_date < 0;
            _day_after_or_before_expider_date = Math.Abs(day_after_or_before_expired_date);
            _n_day_before_expired_date_for_chek_licenze_avaibility = n_day_before_expired_date_for_chek_licenze_avaibility;

            if (_expired )
            {
                _status = ProjectStatus.Expired;
            }
            else if(_day_after_or_before_expider_date <= _n_day_before_expired_date_for_chek_licenze_avaibility)
            {
                _status = ProjectStatus.Due;
            }
                
        }

        /// <summary>
        /// Left unassigned, this is Active, the first enum value.
        /// </summary>
        ProjectStatus _status;

        public ProjectStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Never set in this class, so it reads Updated unless a caller assigns it.
        /// </summary>
        ProjecUpdateStatus _update_status;

        public ProjecUpdateStatus UpdateStatus
        {
            get { return _update_status; }
            set { _update_status = value; }
        }



    }
}
