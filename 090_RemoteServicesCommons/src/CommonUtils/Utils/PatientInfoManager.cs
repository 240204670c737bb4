/*
 * Picks and validates the identifier that names a patient, with one subclass per identifier
 * source. The base constructor calls SetIdentifier and then SetExceptionCode, so subclasses fill
 * both fields before their own constructor bodies run. CheckIdentifier then throws an Exception
 * whose message is that code when the identifier is null or empty.
 */
using RemoteServicesCommons.Models;
using System;

namespace CommonUtils.Utils
{
    internal abstract class PatientInfoManager
    {
        protected string Identifier;
        protected string ExceptionCode;

        protected abstract void SetIdentifier(Patient patient);

        protected abstract void SetExceptionCode();

        internal PatientInfoManager(Patient patient)
        {
            SetIdentifier(patient);
            SetExceptionCode();
        }

        internal virtual void CheckIdentifier()
        {
            if (String.IsNullOrEmpty(Identifier))
                throw new Exception(ExceptionCode);
        }

        internal virtual String GetIdentifier()
        {
            return Identifier;
        }
    }

    internal class MpiPatientInfoManager : PatientInfoManager
    {
        internal MpiPatientInfoManager(Patient patient) : base(patient)
        {
        }

        protected override void SetExceptionCode()
        {
            // Example: a patient with an empty Mpi makes CheckIdentifier throw with the message
            // "99992".
            ExceptionCode = "99992";
        }

        protected override void SetIdentifier(Patient patient)
        {
            // A null patient throws NullReferenceException here, inside the base constructor; the
            // fiscal code variant behaves the same way.
            Identifier = patient.Mpi;
        }
    }

    internal class FiscalCodePatientInfoManager : PatientInfoManager
    {
        internal FiscalCodePatientInfoManager(Patient patient) : base(patient)
        {
        }

        protected override void SetExceptionCode()
        {
            ExceptionCode = "99991";
        }

        protected override void SetIdentifier(Patient patient)
        {
            Identifier = patient.FiscalCode;
        }
    }

    internal class NullPatientInfoManager : PatientInfoManager
    {
        /// <summary>
        /// Passing null works here because SetIdentifier ignores its argument; checks never fail,
        /// and the identifier is the empty string.
        /// </summary>
        public NullPatientInfoManager() : base(null)
        {
        }

        protected override void SetIdentifier(Patient patient)
        {
            // DO NOTHING
        }

        protected override void SetExceptionCode()
        {
            // DO NOTHING
        }

        internal override void CheckIdentifier()
        {
            // DO NOTHING
        }

        internal override String GetIdentifier()
        {
            return string.Empty;
        }
    }
}
