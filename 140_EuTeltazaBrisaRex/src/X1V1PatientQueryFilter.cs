/*
 * Holds the criteria for a patient search, where each criterion is optional: unset strings stay
 * null, and the person id, birth date and birthplace code are nullable so that "not given" is
 * distinct from a real value such as 0. The properties are plain get/set pairs with no checks, so
 * any value, including an empty string, is kept exactly as given. ConvertToX1V1Patient copies all
 * twelve criteria into a new X1V1Patient under the same property names, so a criterion left unset
 * becomes an unset field on that patient.
 */
using System;

namespace Eu.Teltaza.BrisaRex
{
    public class X1V1PatientQueryFilter
    {
        #region Constructor
        /// <summary>
        /// Leaves every field at its default, so a new filter starts with no criteria set.
        /// </summary>
        public X1V1PatientQueryFilter()
        {
        }
        #endregion Constructor

        #region Fields
        /// <summary>
        /// Nullable so that an absent id (null) differs from an id of 0.
        /// </summary>
        private System.Nullable<long> _idPersona;
        private string _idMaster;
        private string _idRegionalePersona;
        private string _cognome;
        private string _nome;
        private string _sesso;
        /// <summary>
        /// Nullable so that a search without a birth date does not fall back to DateTime's default
        /// value.
        /// </summary>
        private System.Nullable<System.DateTime> _dataNascita;
        private string _tesseraSanitaria;
        private string _codiceFiscale;
        /// <summary>
        /// Nullable for the same reason as the id: null means the criterion was not given.
        /// </summary>
        private System.Nullable<System.Int32> _codiceInternoComuneNascita;
        private string _codiceStp;
        private string _codiceTeam;
        #endregion Fields

        #region Properties
        public System.Nullable<long> IdPersona
        {
            get
            {
                return _idPersona;
            }
            set
            {
                _idPersona = value;
            }
        }

        public string IdMaster
        {
            get
            {
                return _idMaster;
            }
            set
            {
                _idMaster = value;
            }
        }

        public string IdRegionalePersona
        {
            get
            {
                return _idRegionalePersona;
            }
            set
            {
                _idRegionalePersona = value;
            }
        }

        public string Cognome
        {
            get
            {
                return _cognome;
            }
            set
            {
                _cognome = value;
            }
        }

        public string Nome
        {
            get
            {
                return _nome;
            }
            set
            {
                _nome = value;
            }
        }

        public string Sesso
        {
            get
            {
                return _sesso;
            }
            set
            {
                _sesso = value;
            }
        }

        public System.Nullable<System.DateTime> DataNascita
        {
            get
            {
                return _dataNascita;
            }
            set
            {
                _dataNascita = value;
            }
        }

        public string TesseraSanitaria
        {
            get
            {
                return _tesseraSanitaria;
            }
            set
            {
                _tesseraSanitaria = value;
            }
        }

        public string CodiceFiscale
        {
            get
            {
                return _codiceFiscale;
            }
            set
            {
                _codiceFiscale = value;
            }
        }

        public System.Nullable<System.Int32> CodiceInternoComuneNascita
        {
            get
            {
                return _codiceInternoComuneNascita;
            }
            set
            {
                _codiceInternoComuneNascita = value;
            }
        }

        /// <summary>
        /// The property is spelled CodiceSTP over the field _codiceStp, and the copy in
        /// ConvertToX1V1Patient uses the property name.
        /// </summary>
        public string CodiceSTP
        {
            get
            {
                return _codiceStp;
            }
            set
            {
                _codiceStp = value;
            }
        }

        public string CodiceTEAM
        {
            get
            {
                return _codiceTeam;
            }
            set
            {
                _codiceTeam = value;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds a new patient on each call, so assigning new values to this filter afterwards
        /// does not change a patient already returned, because strings cannot be changed in place
        /// and the other fields are values.
        /// </summary>
        internal X1V1Patient ConvertToX1V1Patient()
        {
            // Each patient property is set from the filter property of the same name, so a new
            // criterion needs a field, a property and a line here, or it will not reach the
            // patient.
            return new X1V1Patient
            {
                IdPersona = IdPersona,
                IdMaster = IdMaster,
                IdRegionalePersona = IdRegionalePersona,
                Cognome = Cognome,
                Nome = Nome,
                Sesso = Sesso,
                DataNascita = DataNascita,
                TesseraSanitaria = TesseraSanitaria,
                CodiceFiscale = CodiceFiscale,
                CodiceInternoComuneNascita = CodiceInternoComuneNascita,
                CodiceSTP = CodiceSTP,
                CodiceTEAM = CodiceTEAM
            };
        }

        #endregion Methods
    }
}
