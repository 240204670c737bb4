using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>
    /// Patient of a regional patient list, as the patient clients hand it on (PatientServer's
    /// AnagPatientUtils.MapFromCommons reads it; PATIENTS_client fills it).
    /// </summary>
    public interface IPatient
    {
        string Cognome { get; set; }
        string Nome { get; set; }
        string CodiceFiscale { get; set; }
        Asl AslAppartenenza { get; set; }
        Asl AslAssistenza { get; set; }
    }

    /// <summary>
    /// IPatient with the doctor's choice/revocation dates and the end of SSN assistance.
    /// </summary>
    public interface IPatientFull : IPatient
    {
        DateTime? DataSceltaMMG { get; set; }
        DateTime? DataRevocaMMG { get; set; }
        DateTime? DataFineAssistenzaSSN { get; set; }
    }

    /// <summary>
    /// Full patient record of a regional patient list; serialized and turned into the host
    /// program's Anagrafica XML by MW_ANAGRAFICA_OBJ_to_XML (the addresses' Comune is this
    /// namespace's, named for the DataContract serializer).
    /// </summary>
    [KnownType(typeof(Comune))]
    public class PatientFull : IPatientFull
    {
        public string AssistitoSsn { get; set; }
        public string CodiceFiscale { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string CodiceSanitario { get; set; }
        public Sesso? Sesso { get; set; }
        public DateTime? DecessoData { get; set; }
        public DateTime? NascitaData { get; set; }
        public Comune NascitaComune { get; set; }
        public Asl AslAppartenenza { get; set; }
        public Asl AslAssistenza { get; set; }
        public Indirizzo Domicilio { get; set; }
        public Indirizzo Residenza { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
        public DateTime? DataSceltaMMG { get; set; }
        public DateTime? DataRevocaMMG { get; set; }
        public DateTime? DataFineAssistenzaSSN { get; set; }
        /// <summary>Source code of the project's patient id (e.g. "020MPI") and the id.</summary>
        public KeyValuePair<string, string>? IdAnagraficoDiProgetto { get; set; }
        public List<Exemption> Esenzioni { get; set; } = new List<Exemption>();
    }

    /// <summary>
    /// An exemption of a patient from a regional patient list.
    /// </summary>
    public class Exemption
    {
        public string Nome_esenzione { get; set; }
        public string Codice_nazionale_esenzione { get; set; }
        public string Codice_regionale_esenzione { get; set; }
        public DateTime? Data_inizio_esenzione { get; set; }
        public DateTime? Data_scadenza_esenzione { get; set; }
        public string Codice_icd9_cm { get; set; }
    }

    /// <summary>
    /// An exemption together with the patient it belongs to (a regional exemption list's row).
    /// </summary>
    public class ExemptionOnPatient : Exemption
    {
        public PatientFull Patient { get; set; }
    }
}
