using System;

namespace MilleBridge.Adapter
{
    public abstract partial class PatientAdapterCore<T>
    {
        /// <summary>Gives the patient a new free code in every table keyed by codice; newCode receives it (empty when the patient is missing).</summary>
        public bool ChangePatientCode(string codice, ref string newCode)
        {
            newCode = Storage.ChangePatientCode(codice);
            return !string.IsNullOrEmpty(newCode);
        }
    }
}
