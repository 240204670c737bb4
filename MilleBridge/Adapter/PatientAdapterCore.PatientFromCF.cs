namespace MilleBridge.Adapter
{
    public abstract partial class PatientAdapterCore<T>
    {
        /// <summary>
        /// The patient of the practitioner <paramref name="idUser"/> with that fiscal code; when there is none and
        /// <paramref name="anyPractitioner"/> is set, the first patient with that code whoever the practitioner.
        /// When no patient is found, <paramref name="error"/> says so and the result is null.
        /// </summary>
        public T GetPatientFromCF(string idUser, string codiceFiscale, bool anyPractitioner, ref string error)
        {
            T patient = GetPatientFromCF(idUser, codiceFiscale);
            if (patient == null && anyPractitioner)
                patient = GetPatientFromCF(codiceFiscale);
            if (patient == null)
                error = "Paziente con codice fiscale " + codiceFiscale + " non trovato";
            return patient;
        }
    }
}
