using System;

namespace IllnessCertificate
{
    // Missing from the part: the certificate's own data types that IllnessCertificateData and MedicalCertificate use,
    // with the members and values the callers name.

    /// <summary>The certifying doctor: identity, region and ASL, and the PIN code of the INPS/SOGEI service.</summary>
    public class Medico
    {
        public string CodiceFiscale { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string PinCode { get; set; }
        public string CodiceRegione { get; set; }
        public string CodiceAsl { get; set; }
    }

    /// <summary>Where the worker can be found during the illness, if not at home.</summary>
    public class Reperibilita
    {
        public string Cognome { get; set; }
        public Indirizzo_IC Indirizzo { get; set; } = new Indirizzo_IC();
    }

    /// <summary>The service's receipt for a certificate: its id, the cancellation id, the replaced id and the time.</summary>
    public class Receipt
    {
        public string IdCertificato { get; set; }
        public string IdAnnullamento { get; set; }
        public string IdVecchioCertificato { get; set; }
        public DateTime DataRicezione { get; set; }
    }

    public enum TipoCertificato
    {
        Inizio,
        Continuazione,
        Ricaduta,
        Continuativo,
        // names 199 (MilleACN) uses
        CONTINUATIVO = Continuativo
    }

    public enum TipoVisita
    {
        Ambulatoriale,
        Domiciliare
    }

    public enum TipoInvio
    {
        Nuovo,
        Rettifica,
        Annulla,
        // names 199 (MilleACN) and 127 (LACN.MedicalCertificateManager) use
        Creazione = Nuovo,
        Certificazione = Nuovo,
        INIZIALE = Nuovo,
        INSERIMENTO = Nuovo,
        RETTIFICA = Rettifica,
        Annullamento = Annulla,
        ANNULLAMENTO = Annulla
    }

    public enum Agevolazioni
    {
        NonAssegnato,
        CausaDiServizio,
        InvaliditaRiconosciuta,
        TerapiaSalvavita,
        // names 199 (MilleACN) uses
        Default = NonAssegnato,
        Salvavita = TerapiaSalvavita,
        Invalidita = InvaliditaRiconosciuta
    }

    public enum Ruolo
    {
        SSN,
        Privato
    }

    public enum Language
    {
        IT,
        // names 199 (MilleACN) uses
        ITALIAN = IT,
        INGLESE,
        DE
    }

    public enum TipoStampa
    {
        NORMAL,
        // 199 (MilleACN): the patient's copy only, a reprint, not chosen yet
        CopiaAssistito,
        Copia,
        UNDEFINED
    }
}
