/*
 * Carries one screening entry as plain mutable properties: a year, the region both as an id/label
 * record and as a code, a form number, an ASL code, a delimiter, notes and a decimal amount.
 * Nothing validates or sets defaults, so the strings and Region start null, and Year and Amount
 * start at zero.
 */
using App.Caching;

namespace App.Screening
{
    class ScreeningRecord
    {
        #region Properties
        int _year;
        public int Year
        {
            get { return _year; }
            set { _year = value; }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Region and RegionCode are set separately, and nothing here keeps the record's id or
        /// label in step with the code.
        /// </summary>
        KeyValueRecord _region;
        public KeyValueRecord Region
        {
            get { return _region; }
            set { _region = value; }
        }
        #endregion
        #region Properties
        string _regionCode;
        public string RegionCode
        {
            get { return _regionCode; }
            set { _regionCode = value; }
        }
        #endregion
        #region Properties
        string _formNumber;
        public string FormNumber
        {
            get { return _formNumber; }
            set { _formNumber = value; }
        }
        #endregion
        #region Properties
        string _aslCode;
        public string AslCode
        {
            get { return _aslCode; }
            set { _aslCode = value; }
        }
        #endregion
        #region Properties
        /// <summary>
        /// It is a string rather than a char, so the separator may be longer than one character.
        /// </summary>
        string _delimiter;
        public string Delimiter
        {
            get { return _delimiter; }
            set { _delimiter = value; }
        }
        #endregion
        #region Properties
        string _notes;
        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }
        #endregion
        #region Properties
        /// <summary>
        /// A decimal keeps exact base-10 values, so amounts avoid binary floating-point rounding.
        /// </summary>
        decimal _amount;
        public decimal Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        #endregion
    }
}
