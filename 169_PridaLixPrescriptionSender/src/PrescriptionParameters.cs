/*
 * Holds the inputs for one prescription send, which Program fills by deserializing JSON with
 * Newtonsoft.Json, so JSON keys must match these property names. PrescriptionSender passes the CDA
 * fields to Main.CreaCda and the operator, doctor and ASL codes to Main.InizializzaPridaLix.
 */
namespace PridaLix.Prescription.Sender
{
    /// <summary>
    /// Parametri per l'invio di una prescrizione
    /// </summary>
    public class PrescriptionParameters
    {
        public string PublImpegnativa { get; set; }
        public string IdRicetta { get; set; }
        public string CodAutenticazione { get; set; }
        public string MaggiorTutela { get; set; }
        public string NomeMedico { get; set; }
        public string CognomeMedico { get; set; }
        public string CodiceAsl { get; set; }
        public string CodiceMedicoPrescrittore { get; set; }
        /// <summary>
        /// Chooses which registration call PrescriptionSender makes: the NSSN one when true, the
        /// standard one when false.
        /// </summary>
        public bool IsNSSN { get; set; }
        public string Base64Pdf { get; set; }
        public string ProtocolloTransazione { get; set; }
        public bool FseOscurata { get; set; }
        public bool Tutela { get; set; }
        public string ConfigPath { get; set; }
        public string CodiceFiscaleOperatore { get; set; }
        public string CodiceRegionaleMedico { get; set; }
        /// <summary>
        /// Program uses zero or a negative value as a request for its 120-second default.
        /// </summary>
        public int TimeoutSeconds { get; set; }
        public string XmlParams { get; set; }
    }
}
