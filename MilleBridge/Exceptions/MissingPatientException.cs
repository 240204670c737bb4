using System;
using Beans;

namespace MilleBridge.Exceptions
{
    /// <summary>Rows could not be stored because their patient is not in the local database.</summary>
    public class MissingPatientException : Exception
    {
        public MissingPatientException(IdMwPatient patientCode) : base("Missing patient " + patientCode.IdStr)
        {
            PatientCode = patientCode;
        }

        public IdMwPatient PatientCode { get; }
    }
}
