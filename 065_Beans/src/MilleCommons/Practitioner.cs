namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>
    /// Prescribing practitioner as handed to the gates (built by UserExtensionMethods.GetUserDemat).
    /// </summary>
    public class Practitioner
    {
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string CodiceFiscale { get; set; }
        public string CodiceRegionale { get; set; }
        public string CodiceStrutturaSanitaria { get; set; }
        public string NumeroIscrizioneAlbo { get; set; }
        public string ProvinciaIscrizioneAlbo { get; set; }
        public string RegioneIscrizioneAlbo { get; set; }
        public string TitoloProfessionale { get; set; }
        public string CodiceRegione { get; set; }
        public string CodiceAsl { get; set; }
        public string Email { get; set; }
        public string Cellulare { get; set; }
        public string Telefono { get; set; }
        public bool IsSostitutoCensitoAsl { get; set; }
        public TipoContratto Contratto { get; set; }
        public TipoUtente Tipo { get; set; }
        public global::Beans.Indirizzo Domicilio { get; set; }
    }
}
