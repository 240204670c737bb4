namespace FSEINI.Access.Models
{
    /// <summary>
    /// Mille Access 1.0.2 - Modella l'estensore del documento, professionista sanitario
    /// </summary>
    public class Author
    {
        /// <summary>
        /// [Opzionale] Codice fiscale dell'autore
        /// </summary>
        public string FiscalCode { get; set; }
        /// <summary>
        /// [Opzionale] Nome dell'autore
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// [Opzionale] Cognome dell'autore
        /// </summary>
        public string Surname { get; set; }
        /// <summary>
        /// [Opzionale] Recapito dell'autore
        /// </summary>
        public string Telcom { get; set; }
        /// <summary>
        /// Ruolo dell'autore
        /// </summary>
        /// <see href="http://fse.salute.gov.it/Art9Or6/category/allegati/"/> SSOSAC_Volume1_v2.9 - tabella A5
        public string Role { get; set; }
        /// <summary>
        /// Specialità dell'autore
        /// </summary>
        /// <see href="https://www.regione.norneza.it/wps/portal/istituzionale/HP/DettaglioRedazionale/sanita-e-prevenzione/Aree-tematiche/Modello-organizzativo/Doc-burocrazia/riferimenti-normativi/dg-sanita/tabella_specializzazione"/> Tabella di corrispondenza
        public string Speciality { get; set; }
        /// <summary>
        /// [Facoltativo] Informazioni dell'Istituzione / Organizzazione di appartenenza
        /// </summary>
        public Institution Institution { get; set; }        
    }
}
