using System;

namespace Beans
{
    /// <summary>
    /// usato in Funzione Specialistica Cardiologia - Scompenso Cardiaco e permette la gestione di array di regole esposti dal piu' 
    /// </summary>
    public class SCOMPpdta3
    {

        #region  TaoNAO e statino scomp
        /// <summary>
        /// Base of SCOMPpdta; fields here are shared by the heart-failure pathway object that
        /// extends it.
        /// </summary>
        private string _regICDIX_SCOMP;
        /// <summary>
        /// <regICDIX_SCOMP>Codice ICD9 SCOMPENSO CARDIACO</regICDIX_SCOMP>
        /// </summary>
        public string RegICDIX_SCOMP
        {
            get { return _regICDIX_SCOMP; }
            set { _regICDIX_SCOMP = value; }
        }

        /// <summary>
        /// Null means no diagnosis date is recorded; the yyyy-MM-DD format in the tag applies only
        /// when the value is written out as text.
        /// </summary>
        private DateTime? _datadiagnosiICDIX_SCOMP;
        /// <summary>
        /// <datadiagnosiICDIX_SCOMP>DATA DIAGNOSI ICD9 SCOMPENSO CARDIACO yyyy-MM-DD</datadiagnosiICDIX_SCOMP>
        /// </summary>
        /// 
        public DateTime? DatadiagnosiICDIX_SCOMP
        {
            get { return _datadiagnosiICDIX_SCOMP; }
            set { _datadiagnosiICDIX_SCOMP = value; }
        }

        /// <summary>
        /// Kept as text, so no numeric range or percent check happens here; parsing and validation
        /// are up to the caller.
        /// </summary>
        private string _FE;
        /// <summary>
        /// <FE>FRAZIONE EIEZIONE(%)</FE>
        /// </summary>
        public string FE
        {
            get { return _FE; }
            set { _FE = value; }
        }


        /// <summary>
        /// Nullable so that an echocardiogram never done is told apart from a dated one.
        /// </summary>
        private DateTime? _dataecocardiogramma;
       /// <summary>
       /// <dataecocardiogramma>DATA eco cardiogramma yyyy-MM-DD</dataecocardiogramma>
       /// </summary>
        /// 
        public DateTime? DataEcoCardiogramma
        {
            get { return _dataecocardiogramma; }
            set { _dataecocardiogramma = value; }
        }


        /// <summary>
        /// Only the date is held here; whether an ECG exists is the separate flag RegECG in the
        /// subclass.
        /// </summary>
        private DateTime? _dataregECG;
        /// <summary>
        /// <dataregECG>DATA ECG yyyy-MM-DD</dataregECG>
        /// </summary>
        /// 
        public DateTime? DataRegECG
        {
            get { return _dataregECG; }
            set { _dataregECG = value; }
        }

        /// <summary>
        /// Null means no ACE treatment date is known.
        /// </summary>
        private DateTime? _dataregACE;
        /// <summary>
        /// <dataregACE>DATA TRATTAMENTO ACE yyyy-MM-DD</dataregACE>
        /// </summary>
        public DateTime? DataRegACE
        {
            get { return _dataregACE; }
            set { _dataregACE = value; }
        }

        #endregion





    }
}
