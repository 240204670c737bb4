/*
 * Reports errors with a severity level and an origin beside the usual message and inner exception,
 * and can also carry a patient list and a fault code. Constructors without a level or origin
 * default to Error and Unknown. Callers can read the four properties, but only the constructors
 * fill their fields.
 */
using System;

namespace Eu.Teltaza.BrisaRex {
	public class BrisaRexException : ApplicationException
	{
		private ExceptionLevel _level;
		private ExceptionOrigin _origin;
		private X1V1PatientList _patientList;
		private string _code;

		public ExceptionLevel Level {
			get {
				return _level;
			}
			private set {
				_level = value;
			}
		}

		public ExceptionOrigin Origin {
			get {
				return _origin;
			}
			private set {
				_origin = value;
			}
		}

		public X1V1PatientList PatientList {
			get {
				return _patientList;
			}
			private set {
				_patientList = value;
			}
		}

		public string Code {
			get {
				return _code;
			}
			private set {
				_code = value;
			}
		}

		public BrisaRexException(String message)
			: base(message) {
                _level = ExceptionLevel.Error;
                _origin = ExceptionOrigin.Unknown;
                _patientList = null;
            }

        public BrisaRexException(String message, Exception inner)
            : base(message, inner) {
            _level = ExceptionLevel.Error;
            _origin = ExceptionOrigin.Unknown;
            _patientList = null;
        }

		public BrisaRexException(ExceptionLevel level, ExceptionOrigin origin, string message, Exception innerException, X1V1PatientList patientList)
			: base(message, innerException) {
				_level = level;
				_origin = origin;
				_patientList = patientList;
			}

		/// <summary>
		/// When innerException is omitted, calls with only level, origin and message bind to the
		/// three-argument overload instead, because C# prefers the candidate that omits no optional
		/// parameter. Both overloads give the same result.
		/// </summary>
		public BrisaRexException(ExceptionLevel level, ExceptionOrigin origin, string message, Exception innerException = null)
			: base(message, innerException) {
				_level = level;
				_origin = origin;
				_patientList = null;
			}

		/// <summary>
		/// This is the only constructor that sets Code; all the others leave it null.
		/// </summary>
		public BrisaRexException(ExceptionLevel level, ExceptionOrigin origin, string message, string faultcode, Exception innerException) : base(message, innerException) {
			_level = level;
			_origin = origin;
			_patientList = null;
			_code = faultcode;
		}

		public BrisaRexException(ExceptionLevel level, ExceptionOrigin origin, string message) : base(message) {
			_level = level;
			_origin = origin;
			_patientList = null;
		}
	}
}
